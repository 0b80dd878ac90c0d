/*
 * When enabled, shows the current wave's boss by taking a sprite from bossnames by fixed index,
 * then resizes the image to that sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossNameUI : MonoBehaviour {
	public Sprite[] bossnames;
	public Image name;
	void OnEnable () {
		// Nothing changes if no wave object exists, and a boss value outside the listed cases
		// keeps the previous sprite.
		if(NpcWave.npcWave)
		{
			switch(NpcWave.npcWave.bossname)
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
