/*
 * When enabled, shows the current wave's boss name by picking a sprite from bossnames through a
 * fixed boss-to-index order, then resizes the image to that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossNameUI : MonoBehaviour
{
	public Sprite[] bossnames;

	public Image name;

	private void OnEnable()
	{
		// With no current wave object, the image is left unchanged.
		if (NpcWave.npcWave)
		{
			// The bossnames array must hold the sprites in this case order; a boss with no case
			// keeps the previous sprite.
			switch (NpcWave.npcWave.bossname)
			{
			case BossName.badun:
				name.sprite = bossnames[0];
				break;
			case BossName.baertexingren:
				name.sprite = bossnames[1];
				break;
			case BossName.beiliya:
				name.sprite = bossnames[2];
				break;
			case BossName.gaiouzhake:
				name.sprite = bossnames[3];
				break;
			case BossName.geerzan:
				name.sprite = bossnames[4];
				break;
			case BossName.gelugelaimu:
				name.sprite = bossnames[5];
				break;
			case BossName.guiliangui:
				name.sprite = bossnames[6];
				break;
			case BossName.qijiela:
				name.sprite = bossnames[7];
				break;
			}
			name.SetNativeSize();
		}
	}
}
