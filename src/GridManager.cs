/*
 * GridItem only stores a cell's x and y. GridManager is a singleton that places enemy units under
 * an "enemies" root, using per-level tables of prefab indices. InitGrid loads those tables and
 * must run before SpawnCurrentRound or PrespawnMobs. A unit's local x is its column index times
 * gridDistanceFactor times globalMobScale. A boss covers a 2x2 block, and it writes BOSS_OCCUPY
 * into the neighbouring table cells so that later passes skip them. removeEnemy drops a unit, and
 * when the last one is gone it starts the next round.
 */
using System.Collections.Generic;
using UnityEngine;


public class GridItem : MonoBehaviour {
	private int _x, _y;

	private List<BaseUnit> containUnits_;

	public void setXY(int x, int y) {
		_x = x;
		_y = y;
	}

	public int getX() {
		return _x;
	}

	public int getY() {
		return _y;
	}

	void OnTriggerEnter2D(Collider2D collision) {
	}

	void OnTriggerExit2D(Collider2D collision) {
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}
}


public class GridManager : MonoBehaviour {

	/// <summary>
	/// Marker for table cells that a boss covers. Because it is negative, getMobPrefabByIndex also
	/// returns null for it.
	/// </summary>
	private const int BOSS_OCCUPY = -2;
	public GameObject gridPrefab;

	public float gridDistanceFactor = 0.9f;

	public const int COL = 6;
	public const int ROW = 9;

	public Transform borderAnchor;

	public GameObject[] iconMobPrefabs;
	public GameObject StubMob;

	public List<StubUnit> stubMobList;
	public List<BaseUnit> enemyList;
	[HideInInspector]
	public GameObject enemies;
	/// <summary>
	/// Set by the first Awake. Any later copy destroys its own game object.
	/// </summary>
	public static GridManager instance;
	public Transform gzpaneltran;

	public float mobScale = 0.8f;

	public int gridColumn = 7;

	public int gridRow = 1;

	[HideInInspector]
	public int currentRound = 0;

	private int totalRound = 20;

	void Awake() {
		if (instance == null) {
			instance = this;
			enemyList = new List<BaseUnit>();
			stubMobList = new List<StubUnit>();
			enemies = new GameObject("enemies");
			// Places the enemies root at borderAnchor, so every spawn position below is relative
			// to that anchor.
			enemies.transform.position = this.borderAnchor.position;
		} else {
			Destroy(this.gameObject);
		}
	}

	private List<List<int>> mobDeploy;
	private List<List<int>> preSpawnedMobs;


	public void InitGrid() {
		mobDeploy = TestGameManager.instance.currentLevelData.GetMobDeployFromOne();
		preSpawnedMobs = TestGameManager.instance.currentLevelData.GetPreSpawnMobs();
		currentRound = 0;
		// Replaces the default of 20 with the number of rounds in the loaded table.
		totalRound = mobDeploy.Count;
	}
	/// <summary>
	/// Only tracked stubs are destroyed. An untracked object is left in place.
	/// </summary>
	public void RemoveStubMob(GameObject mob) {
		StubUnit s = mob.GetComponent<StubUnit>();
		if (stubMobList.Contains(s)) {
			stubMobList.Remove(s);
			Destroy(mob);

		}
	}

	internal void removeEnemy(GameObject gameObject) {
		BaseUnit unit = gameObject.GetComponent<BaseUnit>();


		// 宝藏---

		if(unit is TreasureChestUnit) {

		} else {

			// Integer division: energy 12 gives 2 particles and energy 4 gives none. Particles are
			// created only when curLevelIndex is above 3, and never for TreasureChestUnit.
			int energyCount = unit.energy / 5;
			if(energyCount > 0 && GameContext.Instance.GetUserProfiles().curLevelIndex > 3) {
				for (int i = 0; i < energyCount; ++i) {
					TestGameManager.instance.CreateEnergyParticle(gameObject.transform.position, gzpaneltran);
				}
			}
		}
		
		// A unit that is not in enemyList only logs an error and is not destroyed.
		if (enemyList.Contains(unit)) {
			enemyList.Remove(unit);
			Destroy(gameObject);

			if (enemyList.Count == 0) { // 强行切下一轮
				TestGameManager.instance.cancelBulletsStartNextRound();
			}
		} else {
			Debug.LogError("trytoDestroy an none BaseUnit gameobject from grid");
		}
	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Fills row 0 at random, one coin flip per column up to gridColumn, using the random prefab
	/// list instead of the level table.
	/// </summary>
	public void SpawnNewRow() {
		// 最底下一排
		int occupyRow = 0;
		bool[] newRow = getNewRow();
		for (int j  =0; j <newRow.Length; ++j) {
			if (newRow[j]) {
				GameObject go = Instantiate(getRandomMobPrefab());
				go.name = "enemy" + occupyRow + "_" + j;
				go.transform.SetParent(this.enemies.transform);

				Vector3 scale = go.transform.localScale * mobScale;
				go.transform.localScale = scale;
				enemyList.Add(go.GetComponent<BaseUnit>());
				go.transform.localPosition = new Vector3(j * gridDistanceFactor * TestGameManager.instance.globalMobScale, occupyRow * gridDistanceFactor * TestGameManager.instance.globalMobScale, 0);
			}
		}
	}

	public void SpawnCurrentRound() {

		// Stops once every round in the table has been spawned. currentRound is then not advanced.
		if (currentRound >= mobDeploy.Count) {	// 	 关卡配置错误怪物index超过配置长度
            return;
        }

		GameContext gc = GameContext.Instance;
		int currentLevel = gc.GetUserProfiles().curGameLevelIndex;

		List<int> roundMobs = mobDeploy[currentRound];
		int roundFix = currentRound;
		for (int i  =0; i <roundMobs.Count; ++i) {

			if (roundMobs[i] == BOSS_OCCUPY)
				continue;

			// 宝箱特殊处理
			if(roundMobs[i] == 15 && gc.chestMgr.IsChestRedeemed(currentLevel)) {
				continue;
			}

			GameObject prefab = getMobPrefabByIndex(roundMobs[i]);

			// A null prefab comes from a negative entry or an out-of-range index. It becomes a
			// StubMob tracked in stubMobList, not enemyList, so it does not count toward ending
			// the round.
			if (prefab==null) {
                //mobDeploy Index error
				GameObject go = Instantiate(StubMob);
				go.transform.SetParent(enemies.transform);
				stubMobList.Add(go.GetComponent<StubUnit>());

				go.transform.localPosition = new Vector3(i * gridDistanceFactor * TestGameManager.instance.globalMobScale, 0, 0);
			} else {

				// A boss that fails the column check is skipped entirely, so it neither spawns nor
				// marks any cells.
				if (IsBossPrefab(prefab)) {
					if (IsBossInstantiateLegal(i)) {
						OnInstantiateBoss(currentRound, i);
					} else {
						continue;
					}
				}

				GameObject go = Instantiate(prefab);
				go.name = "enemy" + roundFix + "_" + i;
				go.transform.SetParent(enemies.transform);

				Vector3 scale = go.transform.localScale * mobScale;
				go.transform.localScale = scale;
				enemyList.Add(go.GetComponent<BaseUnit>());
				go.transform.localPosition = new Vector3(i * gridDistanceFactor * TestGameManager.instance.globalMobScale, 0, 0);

				// Moves the boss half a cell right and half a cell up, so it sits centred on its
				// 2x2 block whose lower-left cell is its own. With factor 0.9 and globalMobScale
				// 1, the offset is 0.45, 0.45.
				if(IsBossPrefab(prefab)) {
					float x , y ;
					x = gridDistanceFactor * TestGameManager.instance.globalMobScale/ 2;
					y = gridDistanceFactor * TestGameManager.instance.globalMobScale/ 2;
					go.transform.localPosition += new Vector3(x,y );					
				}

				HitEffectManager.instance.PlayMobSpawn(go.transform.position);
				GameContext.Instance.UpdateMobEnterTips(roundMobs[i]);
			}
		}

		// UpdateMobEnterTips may set MobTipsFlag. The window opens at most once per round, and the
		// flag is reset to -1.
		if(gc.MobTipsFlag >= 0) {
			NewEnemyTipsCtr.Instance.OpenNewEnemyWindow(gc.MobTipsFlag);
			gc.MobTipsFlag = -1;
		}

		currentRound++;
	}

	/// <summary>
	/// Places the pre-spawned rows below the spawn line. Unlike SpawnCurrentRound, invalid entries
	/// are skipped rather than stubbed, and there is no chest check.
	/// </summary>
	public void PrespawnMobs() {
		for (int i  =0; i <preSpawnedMobs.Count; ++i) {
			List<int> roundMobs = preSpawnedMobs[i];
			int roundFix = i;
			for (int j  =0; j <roundMobs.Count; ++j) {
				GameObject prefab = getMobPrefabByIndex(roundMobs[j]);

				if (prefab==null) {
                    continue;
				} else {

					if (IsBossPrefab(prefab)) {
						if (IsBossInstantiateLegal(j)) {
							OnPreSpawnBoss(i, j);
						} else {
							continue;
						}
					}

					GameObject go = Instantiate(prefab);
					go.name = "enemy" + roundFix + "_" + j;
					go.transform.SetParent(enemies.transform);

					Vector3 scale = go.transform.localScale * mobScale;
					go.transform.localScale = scale;

					enemyList.Add(go.GetComponent<BaseUnit>());

					// Row i sits at -(Count - i) cell steps. With 3 rows, row 0 is at -3 steps and
					// row 2 is at -1 step, just under row 0 of the rounds.
					float y = -(preSpawnedMobs.Count - i) * gridDistanceFactor * TestGameManager.instance.globalMobScale;

                    go.transform.localPosition = new Vector3(j * gridDistanceFactor * TestGameManager.instance.globalMobScale, y, 0);

					if (IsBossPrefab(prefab)) {
						float x, yy;
						x = gridDistanceFactor * TestGameManager.instance.globalMobScale / 2;
						yy = gridDistanceFactor * TestGameManager.instance.globalMobScale / 2;
						go.transform.localPosition += new Vector3(x, yy);

					}

					HitEffectManager.instance.PlayMobSpawn(go.transform.position);
					GameContext.Instance.UpdateMobEnterTips(roundMobs[j]);

					BaseUnit baseUnit = go.GetComponent<BaseUnit>();
					// Units that already meet their attack condition show a warning as soon as
					// they appear.
					if (baseUnit != null && baseUnit.PreCheckAttackCondition()) {
						baseUnit.ShowAttackWarning();
					}

				}
			}
		}

		GameContext gc = GameContext.Instance;
		if (gc.MobTipsFlag >= 0) {
			NewEnemyTipsCtr.Instance.OpenNewEnemyWindow(gc.MobTipsFlag);
			gc.MobTipsFlag = -1;
		}

	}

	private GameObject getRandomMobPrefab() {
		return iconMobPrefabs[UnityEngine.Random.Range(0, iconMobPrefabs.Length)];
	}

	private GameObject getMobPrefabByIndex(int index) {
		if (index < 0) {
			return null;
		}

		if (index < iconMobPrefabs.Length) {
			return iconMobPrefabs[index];
		} else {
			Debug.LogError("Mob Deploy index illegal");
			return null;
		}
	}

	private bool[] getNewRow() {
		bool[] row = new bool[this.gridColumn];

		for (int j  =0; j <gridColumn; ++j) {
			row[j] = AlneLinUtils.RandomBool();
		}

		return row;
	}


	#region BOSS MGR

	private bool IsBossPrefab(GameObject go) {
		BaseBossUnit baseBoss = go.GetComponent<BaseBossUnit>();
		if (baseBoss != null) {
			return true;
		}

		return false;
	}

	// 一个boss占4个格子(左下标为其真实坐标)
	private bool IsBossInstantiateLegal(int x) {
		// Accepts indices below ROW - 4, which is 0 to 4.
		return x < ROW - 4;
	}

	/// <summary>
	/// Marks the right neighbour in this round. If a next round exists, it also marks the same
	/// column and the next column in it.
	/// </summary>
	private void OnInstantiateBoss(int row, int col) {
		mobDeploy[row][col + 1] = BOSS_OCCUPY;

		if (row + 1 >= mobDeploy.Count)
			return;

		mobDeploy[row + 1][col] = BOSS_OCCUPY;
		mobDeploy[row + 1][col + 1] = BOSS_OCCUPY;
	}

	/// <summary>
	/// Same marking for the pre-spawn table. Row i + 1 sits one step higher, so the marked cells
	/// are the ones above the boss.
	/// </summary>
	private void OnPreSpawnBoss(int row, int col) {
		preSpawnedMobs[row][col + 1] = BOSS_OCCUPY;

		if (row + 1 >= preSpawnedMobs.Count)
			return;

		preSpawnedMobs[row + 1][col] = BOSS_OCCUPY;
		preSpawnedMobs[row + 1][col + 1] = BOSS_OCCUPY;
	}

	#endregion

}
