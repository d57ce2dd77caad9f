using System;
using System.Collections;

public class MD5Code
{
    public MD5Code()
    {
    }

    /// <summary>
    /// Packs each 3 input bytes into 4 six-bit values, each shifted by 60; for example 3 bytes give
    /// 4 chars, 4 bytes give 6.
    /// </summary>
    public static string Encode(string source)
    {
        byte[] oup = new byte[1];
        byte[] oup1;
        // Encoding.Default depends on the platform, so Encode and Decode must run with the same
        // encoding.
        byte[] inp = System.Text.Encoding.Default.GetBytes(source);
        if (inp.Length % 3 == 0)
        {
            oup1 = new byte[inp.Length * 4 / 3];
        }
        else
        {
            oup1 = new byte[inp.Length * 4 / 3 + 1];
        }

        BitArray Binp = new BitArray(inp);
        BitArray Boup = new BitArray(6);
        BitArray tep = new BitArray(Binp.Length);

        // Reverses bit order within each byte because BitArray stores the lowest bit first.
        for (int i = 0; i < Binp.Length / 8; i++)
        {
            for (int j = 7; j >= 0; j--)
            {
                tep[i * 8 + j] = Binp[i * 8 + 7 - j];
            }
        }

        for (int i = 0; i < Binp.Length / 6; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                Boup[5 - j] = tep[i * 6 + j];
            }
            Boup.CopyTo(oup, 0);
            oup1[i] = oup[0];
        }

        // Writes the leftover bits of a trailing 1 or 2 bytes into the final output slot.
        if (inp.Length % 3 == 1)
        {
            oup1[oup1.Length - 1] = (byte)((byte)(inp[inp.Length - 1] << 6) >> 2);
        }
        else if (inp.Length % 3 == 2)
        {
            oup1[oup1.Length - 1] = (byte)((byte)(inp[inp.Length - 1] << 4) >> 2);
        }

        for (int i = 0; i < oup1.Length; i++)
        {
            oup1[i] = (byte)(oup1[i] + 60);
        }
        return System.Text.Encoding.Default.GetString(oup1);
    }

    public static string Decode(string source)
    {
        byte[] inp = System.Text.Encoding.Default.GetBytes(source);
        // Output length is 3/4 of input, so 4 chars give 3 bytes and 6 give 4.
        byte[] oup = new byte[inp.Length * 3 / 4];
        for (int i = 0; i < inp.Length; i++)
        {
            inp[i] = (byte)(inp[i] - 60);
        }

        for (int i = 0; i < inp.Length / 4; i++)
        {
            oup[i * 3] = (byte)((byte)(inp[i * 4] << 2) + (byte)(inp[i * 4 + 1] >> 4));
            oup[i * 3 + 1] = (byte)((byte)(inp[i * 4 + 1] << 4) + (byte)(inp[i * 4 + 2] >> 2));
            oup[i * 3 + 2] = (byte)((byte)(inp[i * 4 + 2] << 6) + inp[i * 4 + 3]);
        }

        // Rebuilds the trailing bytes that do not fill a full group of 4.
        if (oup.Length % 3 == 2)
        {
            oup[oup.Length - 2] = (byte)((byte)(inp[inp.Length - 3] << 2) + (byte)(inp[inp.Length - 2] >> 4));
            oup[oup.Length - 1] = (byte)((byte)(inp[inp.Length - 2] << 4) + (byte)(inp[inp.Length - 1] >> 2));
        }
        else if (oup.Length % 3 == 1)
        {
            oup[oup.Length - 1] = (byte)((byte)(inp[inp.Length - 2] << 2) + (byte)(inp[inp.Length - 1] >> 4));
        }

        return System.Text.Encoding.Default.GetString(oup);
    }
}
