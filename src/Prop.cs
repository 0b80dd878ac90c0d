/*
 * A pickup item. On enable it joins Data.Self.props (unless it is a weapon) and bounces once.
 * After the bounce, a coin near the player homes in on them. When the player or a pet touches it,
 * its effect goes to the current player, an effect is spawned from the UI pool, and the prop
 * disables itself. Non-weapon props also fly to the player after a win and expire after 15
 * seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Prop : MonoBehaviour
{

		public PropType proptype;

		public int weapon;

		public int addDamage;

		public int playtype;

		private float distance;

		public bool coinmove = false;

		private float t = 0;

		private bool canmove;

		AudioSource audio;

		public GameObject effect;

		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{

				// After a win, every non-weapon prop flies straight at the player at 30 units per
				// second. y is zeroed so LookRotation turns it only about the vertical axis.
				if (PlayerManager.playmanager.curPlay && PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Win && proptype != PropType.Weapon) {
						Vector3 v3 = PlayerManager.playmanager.curPlay.ThisTF.position - this.transform.position;
						v3.y = 0;
						transform.rotation = Quaternion.LookRotation (v3);
						this.transform.Translate (Vector3.forward * 30f * Time.deltaTime);
				}
		
				if (proptype == PropType.Coin) {
			
						// Distance is checked only every tenth frame. Once the coin is within 10
						// units, coinmove stays set until the prop is enabled again.
						if (Tool.FrameCount % 10 == 0 && PlayerManager.playmanager.curPlay.gameObject.activeSelf) {
								distance = Vector3.Distance (this.transform.position, PlayerManager.playmanager.curPlay.ThisTF.position);
				
				
								if (distance < 10f) {
										coinmove = true;
								}
						}

						// canmove holds the coin still until the bounce tween from OnEnable
						// finishes.
						if (coinmove && canmove) {

								Vector3 v3 = PlayerManager.playmanager.curPlay.ThisTF.position - this.transform.position;
								v3.y = 0;
								transform.rotation = Quaternion.LookRotation (v3);
								this.transform.Translate (Vector3.forward * 40f * Time.deltaTime);
						}

				}

				// Non-weapon props disable themselves after 15 seconds counted with
				// Tool.DeltaTime. Weapons never time out.
				if (t < 15) {
						t += Tool.DeltaTime;
				} else {
						if (proptype != PropType.Weapon) {
								this.gameObject.SetActive (false);
						}
				}

					

		}

		void OnEnable ()
		{
				canmove = false;

				this.audio = GetComponent<AudioSource> ();

				if (proptype != PropType.Weapon) {
						// Only non-weapon props are registered in the shared list and have their
						// timer reset.
						Data.Self.props.Add (this);
						t = 0;
				}

				coinmove = false;
				// Bounces 4 units up and back over 0.8 seconds (two yoyo loops of 0.4), then
				// allows coin homing.
				transform.DOMove (transform.position + Vector3.up * 4f, 0.4f).SetLoops (2, LoopType.Yoyo).OnComplete (() => {
						canmove = true;
				});
	
	
		}

		void OnDisable ()
		{
	
				// Removes this prop from the shared list whenever it is disabled, whether by
				// pickup, timeout or anything else.
				for (int i = 0; i < Data.Self.props.Count; i++) {
						if (this == Data.Self.props [i]) {
								Data.Self.props.RemoveAt (i);
						}
				}
	
		}

		void OnTriggerEnter (Collider other)
		{
		
				// A pet can collect too, but the effect always goes to the current player.
				if (other.CompareTag ("Player") || other.CompareTag ("pet")) {
			


						switch (proptype) {
						case PropType.Hp:
								// Adds a quarter of curPlay.HP, truncated to int: HP 130 adds 32.
								PlayerManager.playmanager.curPlay.AddHp ((int)(PlayerManager.playmanager.curPlay.HP * .25f));
								break;
					
						case PropType.Mp:
								PlayerManager.playmanager.curPlay.AddMp ((int)(PlayerManager.playmanager.curPlay.MP * .25f));
								break;
					
						case PropType.Coin:
								PlayerManager.playmanager.curPlay.AddCoin (10);
								break;
					
						case PropType.Petfood:
								PlayerManager.playmanager.curPlay.petfoods++;
								break;

						case PropType.Smallbook:
								PlayerManager.playmanager.curPlay.sbooks++;
								break;
					
						case PropType.Bigbook:
								PlayerManager.playmanager.curPlay.bbooks++;
								break;
					
						case PropType.Duanzaoshi:
								PlayerManager.playmanager.curPlay.stone++;
								break;
					
						case PropType.Zuanshi:
								PlayerManager.playmanager.curPlay.diamond++;
								break;
					
						case PropType.ZiseJz:
								PlayerManager.playmanager.curPlay.zisejz++;
								break;
						case PropType.LanseJz:
								PlayerManager.playmanager.curPlay.bluejz++;
								break;
					
						case PropType.JinseJz:
								PlayerManager.playmanager.curPlay.jinsejz++;
								break;
					
						case PropType.Weapon:
								// A weapon meant for another playType stays in place: return skips
								// both the effect spawn and the disable.
								if (PlayerManager.playmanager.curPlay.playType == playtype) {
										PlayerManager.playmanager.curPlay.changeweapon (weapon);
										PlayerManager.playmanager.curPlay.adddamage (addDamage);
								} else {
										return;
								}
								break;		
					
						}

						// The effect prefab must be registered by name in UIManager's pool.
						UIManager.Self.pool.Spawn (effect, transform.position, transform.rotation);
						this.gameObject.SetActive (false);
				}
				
		}
	
}
