/*
 * Reversible text encoding in the style of Base64. Encode splits the string's bytes into six-bit
 * groups, most significant bit first, and adds 60 to each, so every output byte lies between 60
 * and 123; Decode subtracts 60 and rebuilds the bytes. For example, "A" (bits 01000001) splits
 * into 16 and 16, giving "LL", and decoding gives (16<<2)+(16>>4) = 65, which is "A". Both methods
 * use Encoding.Default, so they must run with the same default encoding.
 */
using System;
using System.Collections;

public class MD5Code
{
    public MD5Code()
    {
    }

    public static string Encode(string source)
    {
        byte[] buffer = new byte[1];
        byte[] output;
        byte[] input = System.Text.Encoding.Default.GetBytes(source);
        // One output byte for every six input bits, rounded up: 3 input bytes give 4, 1 gives 2
        // and 2 give 3.
        if (input.Length % 3 == 0)
        {
            output = new byte[input.Length * 4 / 3];
        }
        else
        {
            output = new byte[input.Length * 4 / 3 + 1];
        }

        BitArray inputBits = new BitArray(input);
        BitArray sixBits = new BitArray(6);
        // BitArray stores each byte least significant bit first; the loop below reverses each byte
        // so the bits run in reading order.
        BitArray msbFirstBits = new BitArray(inputBits.Length);

        for (int i = 0; i < inputBits.Length / 8; i++)
        {
            for (int j = 7; j >= 0; j--)
            {
                msbFirstBits[i * 8 + j] = inputBits[i * 8 + 7 - j];
            }
        }

        for (int i = 0; i < inputBits.Length / 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Filling index 5 first makes the group's first bit the top bit of the six-bit
                // value copied into buffer.
                sixBits[5 - j] = msbFirstBits[i * 6 + j];
            }
            sixBits.CopyTo(buffer, 0);
            output[i] = buffer[0];
        }

        // The 2 or 4 leftover bits go to the top of the last six-bit slot; shifting left within a
        // byte and then right clears the higher bits.
        if (input.Length % 3 == 1)
        {
            output[output.Length - 1] = (byte)((byte)(input[input.Length - 1] << 6) >> 2);
        }
        else if (input.Length % 3 == 2)
        {
            output[output.Length - 1] = (byte)((byte)(input[input.Length - 1] << 4) >> 2);
        }

        for (int i = 0; i < output.Length; i++)
        {
            output[i] = (byte)(output[i] + 60);
        }
        return System.Text.Encoding.Default.GetString(output);
    }

    public static string Decode(string source)
    {
        byte[] input = System.Text.Encoding.Default.GetBytes(source);
        // Every 4 characters give 3 bytes, and trailing groups of 2 or 3 characters give 1 or 2
        // bytes.
        byte[] output = new byte[input.Length * 3 / 4];
        for (int i = 0; i < input.Length; i++)
        {
            input[i] = (byte)(input[i] - 60);
        }

        for (int i = 0; i < input.Length / 4; i++)
        {
            output[i * 3] = (byte)((byte)(input[i * 4] << 2) + (byte)(input[i * 4 + 1] >> 4));
            output[i * 3 + 1] = (byte)((byte)(input[i * 4 + 1] << 4) + (byte)(input[i * 4 + 2] >> 2));
            output[i * 3 + 2] = (byte)((byte)(input[i * 4 + 2] << 6) + input[i * 4 + 3]);
        }

        // Rebuilds the trailing bytes from the last two or three characters, which the full-group
        // loop skipped.
        if (output.Length % 3 == 2)
        {
            output[output.Length - 2] = (byte)((byte)(input[input.Length - 3] << 2) + (byte)(input[input.Length - 2] >> 4));
            output[output.Length - 1] = (byte)((byte)(input[input.Length - 2] << 4) + (byte)(input[input.Length - 1] >> 2));
        }
        else if (output.Length % 3 == 1)
        {
            output[output.Length - 1] = (byte)((byte)(input[input.Length - 2] << 2) + (byte)(input[input.Length - 1] >> 4));
        }

        return System.Text.Encoding.Default.GetString(output);
    }
}
