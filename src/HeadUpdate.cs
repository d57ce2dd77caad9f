/*
 * Sets the HUD head sprite on enable from the saved character index, which must lie within 0 to 3
 * to match the four icon names.
 */
using UnityEngine;

public class HeadUpdate : MonoBehaviour
{
	public string[] icons = { "UI_hud_head_daqiao", "UI_hud_head", "UI_hud_head_xiaoqiao", "UI_hud_head_diaochan" };
	
	void OnEnable()
	{
		UISprite sprite = GetComponent<UISprite>();
		sprite.spriteName = icons[Data.Self.CharacterIndex];
	}
}
