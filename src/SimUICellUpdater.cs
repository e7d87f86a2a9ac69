/*
 * Rebuilds a reward scroll view in two steps. First, each reward cell's detail label is padded
 * with line breaks up to a minimum line count. Then, after the frame ends, each cell's height is
 * read from its own basis sprite and the cell is added to the scroll view. ResetScroll stores its
 * inputs in fields that the coroutine reads later.
 */
using System;
using System.Collections;
using UnityEngine;
using Simulation;
using System.Collections.Generic;

public class SimUICellUpdater : MonoBehaviour {

	public UISprite cellHeightBasis;

	SimUIScrollView scrollView_;
	SimJsonExploreRewardData[] rewardData_;
	List<SimUIGvgRewardCell> rewardCellList_;
	int minimumLineCount_;

	//ScrollViewが切り替わったタイミングで呼び出す
	public void ResetScroll(SimUIScrollView scrollView,SimJsonExploreRewardData[] rewardData,List<SimUIGvgRewardCell> rewardCellList,int minimumLineCount ){


		scrollView_ = scrollView;
		rewardData_ = rewardData;
		rewardCellList_ = rewardCellList;
		minimumLineCount_ = minimumLineCount;
		StartCoroutine (ResetScrollForReward());
	}

	IEnumerator ResetScrollForReward(){
		scrollView_.ClearCells (true);
		// With null reward data the scroll view is still cleared, but no cells are added.
		if(rewardData_ != null){
			foreach( var rewardCell in rewardCellList_ ){
				var labelText = rewardCell.labelDetail.text;
				// Counts line breaks from the length difference; for example, "a\nb\nc" gives 5 -
				// 3 = 2.
				var count = labelText.Length - labelText.Replace("\n",string.Empty).Length;
				//改行数合わせる
				for(var i = count; i < minimumLineCount_; i++){
					rewardCell.labelDetail.text += "\n";
				}
			}
			// Heights are read only after the frame in which the padded text was applied.
			yield return new WaitForEndOfFrame ();
			foreach( var rewardCell in rewardCellList_ ){
				var cell = rewardCell.GetComponent <SimUICell> ();
				// Reads the basis sprite from the updater on each reward cell, not from this
				// component.
				var cellUpdater = rewardCell.GetComponent<SimUICellUpdater> ();
				cell.height = Mathf.Abs(cellUpdater.cellHeightBasis.drawingDimensions.y);
				scrollView_.AddCell (cell);
			}
		}

		yield return null;
	}
}
