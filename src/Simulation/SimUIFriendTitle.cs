/*
 * Holds the friend screen title's labels and plate sprite, lets callers set the title text, and
 * writes the friend count note.
 */
using UnityEngine;

namespace Simulation {
/// <summary>
/// フレンドタイトル.
/// </summary>
public class SimUIFriendTitle : MonoBehaviour {

	//=========================================================
	// Serialize
	//=========================================================
	// タイトル
	[SerializeField] private UILabel _labelTitle;

	// フレンド人数注釈
	[SerializeField] private UILabel _labelFriendNum;

	[SerializeField] private UISprite _spritePlate;

	//=========================================================
	// Property
	//=========================================================
	// タイトル文字取得
	public UILabel labelTitle {
		get {
			return _labelTitle;	
		}
	}

	public string menuTitle {
		set {
			_labelTitle.text = value;
		}
	}

	public UISprite spritePlate {
		get {
			return _spritePlate;
		}
	}

	// フレンド人数注釈
	public void FriendNum( int num, int max ) {
		// Shows the count over the limit: 12 and 50 give 12/50.
		_labelFriendNum.text = num.ToString() + "/" + max.ToString();
	}
}
}
