/*
 * Lists only the skills a breed monster currently has set, as a grid of skill rows. Setup first
 * destroys any rows from an earlier call. It then creates one row per set skill and places the
 * rows from a base position with fixed steps, filling a given number per line. In vertical mode a
 * line runs along x; otherwise the axes are swapped.
 */
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation {
public class SimUIProfileBreedSkill : MonoBehaviour {

	//----------------------------------------------
	// member
	//----------------------------------------------

	private SimJsonMonsterSkillData[] skillDatas_;
    /// <summary>
    /// Kept parallel to skillDatas_, with index i of each being the same skill.
    /// </summary>
    private SimUIMonsterSkillSet[] skillSets_;

	//----------------------------------------------
	// MonoBehaviour member
	//----------------------------------------------

	[SerializeField] private GameObject _prefabMonsterSkillSet;
	[SerializeField] private UIScrollView _scrollView;
	[SerializeField] private bool _isVertical = true;
	[SerializeField] private int _numInLine = 1;
	[SerializeField] private float _baseX;
	[SerializeField] private float _baseY;
	[SerializeField] private float _stepX;
	[SerializeField] private float _stepY;
	
	//----------------------------------------------
	// accessor
	//----------------------------------------------

	public SimUIMonsterSkillSet[] skillSets {
		get { return skillSets_; }
	}

	//----------------------------------------------
	// method
	//----------------------------------------------

	public void Setup(SimJsonBreedMonsterData breedData) {
		release_();

		// create
		_prefabMonsterSkillSet.SetActive(false);
		// Only skills with set true are shown, in their original order.
		skillDatas_ = breedData.skill.Where(p => p.set).ToArray();
		skillSets_ = new SimUIMonsterSkillSet[skillDatas_.Length];
		for(int index = 0; index < skillDatas_.Length; ++index) {
			skillSets_[index] = _prefabMonsterSkillSet.InstantiateAsChild(_scrollView.transform).GetComponent< SimUIMonsterSkillSet >();
			skillSets_[index].gameObject.SetActive(true);
			skillSets_[index].Setup(skillDatas_[index]);
		}

		updateLayout_();
	}

	private void updateLayout_() {
		// layout
		if(skillSets_ != null && skillDatas_ != null) {
			int numInLine = _numInLine;
			// A non-positive count per line is treated as 1, which keeps the division and modulo
			// below valid.
			if(numInLine <= 0) {
				numInLine = 1;
			}

			for(int index = 0; index < skillDatas_.Length; ++index) {
				// Row is index / numInLine and column is index % numInLine. For example, with 2
				// per line, index 5 gives row 2, column 1. Vertical mode places it at
				// (baseX+stepX, baseY+2·stepY); horizontal mode places it at (baseX+2·stepX,
				// baseY+stepY).
				var axisY = index / numInLine;
				var axisX = index % numInLine;
				var x = _baseX + _stepX * (_isVertical ? axisX : axisY);
				var y = _baseY + _stepY * (_isVertical ? axisY : axisX);
				skillSets_[index].transform.SetLocalPosition(x, y);
			}
		}
	}

	//----------------------------------------------
	// private method
	//----------------------------------------------

	private void release_() {
		// destroy objects
		skillDatas_ = null;
		// Destroys the GameObjects of the previous rows, so repeated Setup calls do not pile up
		// rows.
		if(skillSets_ != null) {
			foreach(var data in skillSets_) {
				Destroy(data.gameObject);
			}
			skillSets_ = null;
		}
	}
}
}
