/*
 * Object pool that keeps reusable instances of the prefabs listed in the inspector and hands them
 * out by prefab name. Each target gets its own container child. Awake builds the name index and
 * the containers. After PreSpawnDelaytime, Update creates PreSpawnNum instances of each target, a
 * few per frame. A spawn call finds the target, takes a free instance or grows the list by one,
 * then places and activates it. An instance counts as free once it is inactive in the hierarchy,
 * so callers hand it back by deactivating it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Pool : MonoBehaviour
{
		Transform ThisTF;

		/// <summary>
		/// True when this pool sits on a RectTransform. In that case instances are parented with
		/// worldPositionStays false, so UI layout keeps their local values.
		/// </summary>
		bool IsRectTransform = false;
		public bool IsDontDestroyOnLoad = true;

		public float PreSpawnDelaytime;
		/// <summary>
		/// Number of pre-spawn steps run per frame. Each step either creates one instance or moves
		/// on to the next target.
		/// </summary>
		public int PreSpawnNumWithFrame = 1;
		public TargetClass[] _Targets;
		int CurPreSpawnNumWithFrame;
		/// <summary>
		/// Index of the target being pre-spawned. It only moves forward.
		/// </summary>
		int CurPreSpawnTargetsI = 0;

		bool IsPreSpawn;


		/// <summary>
		/// Maps each target prefab's name to its index in _Targets.
		/// </summary>
		Dictionary<string, int> TargetDic = new Dictionary<string, int> ();

		#region 初始相関

		void Awake ()
		{
				if (IsDontDestroyOnLoad)
						DontDestroyOnLoad (gameObject);

				if (GetComponent<RectTransform> ()) {
						IsRectTransform = true;
				}

				ThisTF = transform;

				for (int i = 0; i < _Targets.Length; i++) {
						// Dictionary.Add throws on a repeated key, so every target prefab needs a
						// distinct name.
						TargetDic.Add (_Targets [i].Obj.name, i);

						if (IsRectTransform) {			
								// Each target gets an empty child, named after its prefab, that
								// holds its instances.
								_Targets [i].ObjParentTF = new GameObject (_Targets [i].Obj.name).AddComponent<RectTransform> ().transform;
								_Targets [i].ObjParentTF.SetParent (ThisTF,false);
						} else {
								_Targets [i].ObjParentTF = new GameObject (_Targets [i].Obj.name).transform;
								_Targets [i].ObjParentTF.SetParent (ThisTF);
						}

				}

		}

		public void init()
		{
				// Pre-spawning only begins after PreSpawnDelaytime seconds, when the coroutine
				// sets IsPreSpawn.
				StartCoroutine (StartPreSpawn (PreSpawnDelaytime));
		}

		void Start ()
		{
				init();
		}

		IEnumerator StartPreSpawn (float delayTime)
		{
				yield return new WaitForSeconds (delayTime);
				IsPreSpawn = true;
		}

		void Update ()
		{
				if (IsPreSpawn) {
						
						CurPreSpawnNumWithFrame = 0;
						// Example with PreSpawnNumWithFrame 2 and targets needing 3 and 1
						// instances. Frame one makes A0 and A1. Frame two makes A2, then spends
						// its second step moving to B. Frame three makes B0, finds no further
						// target and stops.
						while (CurPreSpawnNumWithFrame < PreSpawnNumWithFrame) {
								
								if (_Targets [CurPreSpawnTargetsI].SpawnObjs.Count < _Targets [CurPreSpawnTargetsI].PreSpawnNum) {
										_Targets [CurPreSpawnTargetsI].SetAddObj (IsRectTransform);
								} else {
										CurPreSpawnTargetsI++;
										if (CurPreSpawnTargetsI >= _Targets.Length) {
												IsPreSpawn = false;
												return;
										}
								}

								CurPreSpawnNumWithFrame++;
						}

				}
		}

		#endregion


		/// <summary>
		/// Every spawn call finds its target by obj.name, so pass the registered prefab itself. An
		/// unregistered name throws KeyNotFoundException.
		/// </summary>
		public Slider SliSpawn (GameObject obj, Vector3 pos, Quaternion rot)
		{
				// Only valid when the target has isSlide set, because SliSpawnObjs is filled only
				// then and must line up index for index with SpawnObjs.
				return _Targets [TargetDic [obj.name]].SliGetSpawn (pos, rot, null, IsRectTransform);
		}

		public SkillBullet BulSpawn (GameObject obj, Vector3 pos, Quaternion rot)
		{
				// Needs isBullet on the target, for the same reason as the Slider variant.
				return _Targets [TargetDic [obj.name]].BulGetSpawn (pos, rot, null, IsRectTransform);
		}

		public UINumber UISpawn (GameObject obj, Vector3 pos, Quaternion rot)
		{
				// Needs isUInumber on the target, for the same reason as the Slider variant.
				return _Targets [TargetDic [obj.name]].UIGetSpawn (pos, rot, null, IsRectTransform);
		}

		public Transform Spawn (GameObject obj, Vector3 pos, Quaternion rot)
		{
				return _Targets [TargetDic [obj.name]].GetSpawn (pos, rot, null, IsRectTransform);
		}

		/// <summary>
		/// Same as Spawn above, but the instance is placed under parentTF instead of its container.
		/// </summary>
		public Transform Spawn (GameObject obj, Vector3 pos, Quaternion rot, Transform parentTF)
		{
				return _Targets [TargetDic [obj.name]].GetSpawn (pos, rot, parentTF, IsRectTransform);
		}

		/// <summary>Hides every spawned object, as the defeat screen does when a fight ends.</summary>
		public void HideSpawns ()
		{
				// Deactivating is also what frees each instance for the next spawn call.
				for (int i = 0; i < _Targets.Length; i++)
						for (int j = 0; j < _Targets [i].SpawnObjs.Count; j++)
								_Targets [i].SpawnObjs [j].SetActive (false);
		}

		void checkPool ()
		{
		}

		/// <summary>
		/// One pooled prefab: its settings, its container, and the parallel lists of its instances
		/// and their typed components.
		/// </summary>
		[System.Serializable]
		public class TargetClass
		{
				public GameObject Obj;
				/// <summary>
				/// Number of instances created up front during pre-spawn. The pool can grow past it
				/// on demand.
				/// </summary>
				public int PreSpawnNum;
				public bool isUInumber;
				public bool isSlide;
				public bool isBullet;
				[System.NonSerialized]
				public Transform ObjParentTF;

				GameObject TempObj;

				/// <summary>
				/// All instances of this prefab. The typed lists below share its indices.
				/// </summary>
				[System.NonSerialized]
				public List<GameObject> SpawnObjs = new List<GameObject> ();

				public List<UINumber> UISpawnObjs = new List<UINumber> ();

				public List<Slider> SliSpawnObjs = new List<Slider> ();

				public List<SkillBullet> BulSpawnObjs = new List<SkillBullet> ();

				/// <summary>
				/// CurI is where the next free-slot search starts. StartI records where the current
				/// search began, so the wrap-around pass stops there.
				/// </summary>
				int CurI = 0, StartI = 0;

				public void SetAddObj (bool isRTF)
				{
						TempObj = Instantiate (Obj) as GameObject;
						// Tags each clone with its list index.
						TempObj.name += SpawnObjs.Count;
						SetParent (TempObj.transform, ObjParentTF, isRTF);
			
						SpawnObjs.Add (TempObj.gameObject);
						if (isUInumber) {
								UISpawnObjs.Add (TempObj.GetComponent<UINumber> ());
						}

						if (isSlide) {
								SliSpawnObjs.Add (TempObj.GetComponent<Slider> ());
						}

						if (isBullet) {
								BulSpawnObjs.Add (TempObj.GetComponent<SkillBullet> ());
						}

						// New instances start inactive, which is what marks them free for the
						// search methods.
						TempObj.SetActive (false);
				}

				/// <summary>
				/// Replaces a slot whose instance was destroyed with a new inactive instance at the
				/// same index, so the parallel lists stay aligned.
				/// </summary>
				Transform FixMissObj (int SpawnObjsI, bool isRTF)
				{
						TempObj = Instantiate (Obj) as GameObject;
						TempObj.name += SpawnObjsI;
						SetParent (TempObj.transform, ObjParentTF, isRTF);
			
						TempObj.SetActive (false);
						SpawnObjs [SpawnObjsI] = TempObj;

						return SpawnObjs [SpawnObjsI].transform;
				}

				/// <summary>
				/// Same rebuild, also refreshing the UINumber entry at that index.
				/// </summary>
				UINumber UIFixMissObj (int SpawnObjsI, bool isRTF)
				{
						TempObj = Instantiate (Obj) as GameObject;
						TempObj.name += SpawnObjsI;
						SetParent (TempObj.transform, ObjParentTF, isRTF);
			
						TempObj.SetActive (false);
						SpawnObjs [SpawnObjsI] = TempObj;
						UISpawnObjs [SpawnObjsI] = TempObj.GetComponent<UINumber> ();

						return UISpawnObjs [SpawnObjsI];
				}

				/// <summary>
				/// Same rebuild, also refreshing the Slider entry at that index.
				/// </summary>
				Slider SliFixMissObj (int SpawnObjsI, bool isRTF)
				{
						TempObj = Instantiate (Obj) as GameObject;
						TempObj.name += SpawnObjsI;
						SetParent (TempObj.transform, ObjParentTF, isRTF);
			
						TempObj.SetActive (false);
						SpawnObjs [SpawnObjsI] = TempObj;
						SliSpawnObjs [SpawnObjsI] = TempObj.GetComponent<Slider> ();

						return SliSpawnObjs [SpawnObjsI];
				}

				/// <summary>
				/// Same rebuild, also refreshing the SkillBullet entry at that index.
				/// </summary>
				SkillBullet BulFixMissObj (int SpawnObjsI, bool isRTF)
				{
						TempObj = Instantiate (Obj) as GameObject;
						TempObj.name += SpawnObjsI;
						SetParent (TempObj.transform, ObjParentTF, isRTF);
			
						TempObj.SetActive (false);
						SpawnObjs [SpawnObjsI] = TempObj;
						BulSpawnObjs [SpawnObjsI] = TempObj.GetComponent<SkillBullet> ();

						return BulSpawnObjs [SpawnObjsI];
				}


				/// <summary>
				/// Takes a free instance, sets its world position and rotation, reparents it, and
				/// activates it last so it is enabled already in place.
				/// </summary>
				public UINumber UIGetSpawn (Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
				{
						UINumber tempTF = UIGetHideTF (isRTF);
						tempTF.transform.position = pos;
						tempTF.transform.rotation = rot;
			
						// With no parent given, an instance that an earlier call placed elsewhere
						// is moved back under the container. On a RectTransform pool, SetParent
						// keeps local values, so the world position set above can shift with the
						// new parent.
						if (parentTF == null) {
								if (tempTF.transform.parent != ObjParentTF) {
										SetParent (tempTF.transform, ObjParentTF, isRTF);
								}
						} else {
								SetParent (tempTF.transform, parentTF, isRTF);
						}

						tempTF.gameObject.SetActive (true);
						return tempTF;
				}

				/// <summary>
				/// Same flow as UIGetSpawn, returning the Slider.
				/// </summary>
				public Slider SliGetSpawn (Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
				{
						Slider tempTF = SliGetHideTF (isRTF);
						tempTF.transform.position = pos;
						tempTF.transform.rotation = rot;
			
						if (parentTF == null) {
								if (tempTF.transform.parent != ObjParentTF) {
										SetParent (tempTF.transform, ObjParentTF, isRTF);
								}
						} else {
								SetParent (tempTF.transform, parentTF, isRTF);
						}

						tempTF.gameObject.SetActive (true);

						return tempTF;
				}

				/// <summary>
				/// Same flow as UIGetSpawn, returning the SkillBullet.
				/// </summary>
				public SkillBullet BulGetSpawn (Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
				{
						SkillBullet tempTF = BulGetHideTF (isRTF);
						tempTF.transform.position = pos;
						tempTF.transform.rotation = rot;
			
						if (parentTF == null) {
								if (tempTF.transform.parent != ObjParentTF) {
										SetParent (tempTF.transform, ObjParentTF, isRTF);
								}
						} else {
								SetParent (tempTF.transform, parentTF, isRTF);
						}

						tempTF.gameObject.SetActive (true);

						return tempTF;
				}

				/// <summary>
				/// Same flow as UIGetSpawn, returning the Transform.
				/// </summary>
				public Transform GetSpawn (Vector3 pos, Quaternion rot, Transform parentTF, bool isRTF)
				{
						Transform tempTF = GetHideTF (isRTF);
						tempTF.position = pos;
						tempTF.rotation = rot;
			
						if (parentTF == null) {
								if (tempTF.transform.parent != ObjParentTF) {
										SetParent (tempTF, ObjParentTF, isRTF);
								}
						} else {
								SetParent (tempTF, parentTF, isRTF);
						}

						tempTF.gameObject.SetActive (true);

						return tempTF;
				}

				/// <summary>
				/// worldPositionStays is false for RectTransform pools, so UI elements keep their
				/// local layout. Otherwise it is true, so 3D objects keep their world placement.
				/// </summary>
				void SetParent (Transform selfTF, Transform parentTF, bool isRTF)
				{
						if (isRTF) {
								selfTF.SetParent (parentTF,false);
						} else {
								selfTF.SetParent (parentTF); 
						}
				}

				/// <summary>
				/// Same search as GetHideTF, returning the Slider at the chosen index.
				/// </summary>
				Slider SliGetHideTF (bool isRTF)
				{
						StartI = CurI;
			
						while (CurI < SpawnObjs.Count) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return SliSpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return SliFixMissObj (CurI - 1, isRTF);
								}

								CurI++;
						}
			
						CurI = 0;
			
						while (CurI < StartI) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return SliSpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return SliFixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						SetAddObj (isRTF);
						CurI = 0;
						return SliSpawnObjs [SpawnObjs.Count - 1];
				}

				/// <summary>
				/// Same search as GetHideTF, returning the UINumber at the chosen index.
				/// </summary>
				UINumber UIGetHideTF (bool isRTF)
				{
						StartI = CurI;
			
						while (CurI < SpawnObjs.Count) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return UISpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return UIFixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						CurI = 0;
			
						while (CurI < StartI) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return UISpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return UIFixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						SetAddObj (isRTF);
						CurI = 0;
						return UISpawnObjs [SpawnObjs.Count - 1];
				}

				/// <summary>
				/// Round-robin search. It scans from CurI to the end, then wraps from 0 up to where
				/// it began, and takes the first slot that is inactive in the hierarchy or
				/// destroyed. CurI is left just past the chosen slot. Example: 4 slots, CurI 2,
				/// slots 2 and 3 active, slot 0 inactive. The first pass checks slots 2 and 3; the
				/// second returns slot 0 and leaves CurI at 1.
				/// </summary>
				Transform GetHideTF (bool isRTF)
				{
						StartI = CurI;
			
						while (CurI < SpawnObjs.Count) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return SpawnObjs [CurI - 1].transform;
										}
								} else {
										// The slot's instance was destroyed, so it is rebuilt at
										// the same index and returned.
										CurI++;
										return FixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						CurI = 0;
			
						while (CurI < StartI) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return SpawnObjs [CurI - 1].transform;
										}
								} else {
										CurI++;
										return FixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						// No free slot anywhere. The pool grows by one, returns the new last
						// instance and restarts the next search at 0.
						SetAddObj (isRTF);
						CurI = 0;
						return SpawnObjs [SpawnObjs.Count - 1].transform;
				}

				/// <summary>
				/// Same search as GetHideTF, returning the SkillBullet at the chosen index.
				/// </summary>
				SkillBullet BulGetHideTF (bool isRTF)
				{
						StartI = CurI;
			
						while (CurI < SpawnObjs.Count) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return BulSpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return BulFixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						CurI = 0;
			
						while (CurI < StartI) {
								if (SpawnObjs [CurI]) {
										if (!SpawnObjs [CurI].activeInHierarchy) {
												CurI++;
												return BulSpawnObjs [CurI - 1];
										}
								} else {
										CurI++;
										return BulFixMissObj (CurI - 1, isRTF);
								}
				
								CurI++;
						}
			
						SetAddObj (isRTF);
						CurI = 0;
						return BulSpawnObjs [SpawnObjs.Count - 1];
				}
		}

    
}
