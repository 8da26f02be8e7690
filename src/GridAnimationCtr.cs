/*
 * Keeps a row of energy cells that fill up one at a time and can later be spent. AddEnergy creates
 * a new cell under this transform when NeedNextGrid allows it, and then grows the current cell.
 * Cells handed to AddReadyEnergyToGroove become spendable. CostEnergy destroys the last cell
 * pushed and removes it from the groove list. Awake must run before any of these calls, because it
 * creates both collections.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridAnimationCtr : MonoBehaviour {

	public bool IsSpell;
	[HideWhenFalse("IsSpell")]
	public SpellGameObjectsCtr SpellGameObjectsCtr;

	public GridAnimation gridPrefab;

	private List<GridAnimation> gridAnimationsGroove;
	private Stack<GridAnimation> CanReleasedEnergy;

	private int completedEnergy;

	private int needAnewAnimationGroove;

	private GridAnimation currentGrowGray;


	/// <summary>
	/// True when the groove is empty, or when it holds at most two cells and every one of them is
	/// full. With three or more cells it is always false. For example, two full cells give true,
	/// but one full cell and one still filling give false.
	/// </summary>
	public bool NeedNextGrid {
		get {
			if (NoneAnimationInGroove)
				return true;

			if (gridAnimationsGroove.Count <= 2) {
				int count = 0;
				foreach (GridAnimation g in gridAnimationsGroove) {

					if (!g.IsFull)
						++count;
				}

				return count == 0 ? true : false;
			} else {
				return false;
			}

		}
	}

	public bool NoneAnimationInGroove {
		get {
			if (gridAnimationsGroove.Count == 0)
				return true;

			return false;
		}
	}

	public bool CanReleaseAEnergy {
		get {
			return CanReleasedEnergy.Count > 0 ? true : false;
		}
	}

	void Awake () {
		gridAnimationsGroove = new List<GridAnimation>();
		CanReleasedEnergy = new Stack<GridAnimation>();
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		// Debug shortcut that works only in the editor: pressing A adds 0.2 energy.
		if(Application.isEditor && Input.GetKeyDown(KeyCode.A)) {
			AddEnergy(0.2f);
		}
	}

	public void AddEnergy(float givenV) {

		if (NeedNextGrid) {
			Debug.Log("实例化出一个能量");
			GameObject go = Instantiate(gridPrefab.gameObject, this.transform);
			gridAnimationsGroove.Add(go.GetComponent<GridAnimation>());
			currentGrowGray = go.GetComponent<GridAnimation>();
		}

		// If no new cell was allowed and the current cell is already full, the given amount is
		// dropped.
		if (!currentGrowGray.IsFull) {
			currentGrowGray.GrowGrayValue(givenV);

			if (SpellGameObjectsCtr)
				SpellGameObjectsCtr.CreatAddSpellEffect();
		}
	}

	public void CostEnergy() {
		if(CanReleaseAEnergy) {
			Debug.Log("激活该技能");
			// Because this is a stack, the cell that became ready last is spent first.
			GridAnimation g = CanReleasedEnergy.Pop();
			Destroy(g.gameObject);
			gridAnimationsGroove.Remove(g);
		}
	}

	public void AddReadyEnergyToGroove(GridAnimation gridAnimation) {
		CanReleasedEnergy.Push(gridAnimation);
	}
}
