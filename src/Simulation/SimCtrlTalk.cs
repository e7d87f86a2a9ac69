/*
 * Builds, drives and tears down the conversation UI on a dedicated UI panel. cmdCreate creates the
 * panel and starts async loads of every prefab in ResourceNames. It then waits in its next phase
 * until all loads finish, instantiates the balloons, puppet, background and dialog, and resets
 * them through Initialize. cmdChangeModel and cmdShowTalkLog use the same phase counter: they
 * return without calling Done while they wait. Initialize, GetPlane and cmdShowTalkLog rely on the
 * loaded requests and created objects, so they are valid only after cmdCreate has finished.
 * cmdRelease and OnDestroy both go through release_, which destroys the objects, unloads the
 * assets and frees the panel.
 */
using DRAROTEC;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Simulation
{
///////////////////////////////////////////////////////////
// 会話履歴のクラス
public class SimTalkLog
{
	public string	speaker;	//!< 発言者
	public string	message;	//!< メッセージ
}

///////////////////////////////////////////////////////////
// 会話制御用
public class SimCtrlTalk : SysCommandExecuter
{
	/// <summary>
	/// Each value indexes both ResourceNames and requests_, and Num is the count used to size
	/// requests_. A new prefab needs a value before Num and a path at the same position in
	/// ResourceNames.
	/// </summary>
	enum ResourceType
	{
		BalloonLarge,
		Balloon2D,
		TalkPuppet,
		TalkBG,
		Dialog,
		Chara,
		TalkLog,

		Num
	};
	
	/// <summary>
	/// Paths are in ResourceType order, and cmdCreate loads entry i into requests_[i].
	/// </summary>
	string[]								ResourceNames		=
	{ 
		"Assets/Common Assets/Interfaces/Prefabs/Talk/SimTalkBalloonLarge.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Talk/2D/SimTalkBalloon2D.prefab",
		"Assets/Common Assets/Interfaces/Prefabs/Talk/SimTalkPuppet.prefab",
		"Assets/Common Assets/Interfaces/Prefabs/Talk/SimTalkBG.prefab",
		"Assets/Common Assets/Interfaces/Prefabs/Talk/SimTutorialTexture.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Talk/2D/SimTalkChara.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Talk/2D/SimTalkLog.prefab",
	};

	SimUITalkBalloon						balloon_			= null;		//!< ダイアログ
	/// <summary>
	/// Returned by the balloon property whenever talkMode is not Mode3D.
	/// </summary>
	SimUITalkBalloon						balloon2D_			= null;
	SimUITalkPuppet							puppet_				= null;		//!< ダイアログに表示するモデル
	SimUITalkLog							talkLog_			= null;		//!< 会話ログ
	SimUITalkBG								bg_					= null;		//!< 背景
	SimUITutorialDialog						dialog_				= null;		//!< 会話表示以外で使用するダイアログ

	/// <summary>
	/// Filled lazily by GetPlane; release_ destroys every plane and swaps in a new empty list.
	/// </summary>
	List<SimCtrlTalkPlane>					planes_				= new List<SimCtrlTalkPlane>();	//!< 2D会話に表示するキャラクタリスト

	DRAROTEC.SysUIAnchorType						anchorType_;					//!< 表示アンカー
	UnityEngine.Vector3						position_;						//!< 表示位置
	/// <summary>
	/// True after the position constructor or SetBalloonPosition; cmdCreate applies position_ only
	/// when this is set.
	/// </summary>
	bool									positionSet_		= false;	//!< 表示位置が指定されたか

	DRAROTEC.SysUIPanelId						panelId_;						//!< 所属パネルＩＤ
	UIPanel									panel_				= null;		//!< 所属パネル
	
	/// <summary>
	/// Null until cmdCreate phase 0 and again after release_; indexed by ResourceType.
	/// </summary>
	SysResourceRequest[]					requests_			= null;		//!< リクエスト
	SysResourceRequest						requestPuppet_		= null;		//!< モデルリクエスト
	/// <summary>
	/// Initialize resets this to 0, and cmdChangeModel skips loading when the requested id equals
	/// it.
	/// </summary>
	int										puppetId_			= 0;		//!< モデルのＩＤ

	/// <summary>
	/// Only stored and exposed through eventTransition; nothing in this class reads it.
	/// </summary>
	int										eventTransition_;				//!< 会話終了時に次に遷移するイベント
	
	SimTalkMode								talkMode_			= SimTalkMode.Mode3D;	//!< 会話モード

	/// <summary>
	/// Not cleared by Initialize or release_, so the log survives a reset of the talk UI.
	/// </summary>
	List<SimTalkLog>						logs_				= new List<SimTalkLog>();

	bool									pressClose_			= false;	//!< 閉じるボタンが押されたか
	
	//-------------------------------------------------------------
	//!< コンストラクタ
	public SimCtrlTalk(
		DRAROTEC.SysUIAnchorType anchor = DRAROTEC.SysUIAnchorType.Bottom)
	{
		// positionSet_ stays false, so cmdCreate leaves the balloon where its anchor puts it.
		anchorType_ = anchor;
	}

	//-------------------------------------------------------------
	//!< コンストラクタ
	public SimCtrlTalk(
		DRAROTEC.SysUIAnchorType anchor,
		UnityEngine.Vector3	position)
	{
		anchorType_ = anchor;
		position_ = position;
		positionSet_ = true;
	}

	//-------------------------------------------------------------
	//!< 戦闘モードで参照する場合ローダーから利用する
	public SimUITalkBalloon balloon
	{
		get
		{
			// Every mode other than Mode3D uses the 2D balloon.
			if(this.talkMode == SimTalkMode.Mode3D)
			{
				// Null before cmdCreate finishes and after release_; transform and
				// SetBalloonPosition dereference the result directly.
				return balloon_;
			}
			else
			{
				return balloon2D_;
			}
		}
	}
	
	//-------------------------------------------------------------
	//!< 会話モデル制御オブジェクト取得
	public SimUITalkPuppet			puppet			{ get { return this.puppet_; } }

	//-------------------------------------------------------------
	//!< トランスフォーム取得
	public UnityEngine.Transform transform			{ get { return this.balloon.transform; } }

	//-------------------------------------------------------------
	//!< 背景取得
	public SimUITalkBG bg							{ get { return this.bg_; } }

	//-------------------------------------------------------------
	//!< ダイアログ取得
	public SimUITutorialDialog dialog				{ get { return this.dialog_; } }
	
	//-------------------------------------------------------------
	//!< バルーン表示位置設定
	//!<
	//!< param[in]:	anchor		[SysUIAnchorType]		バルーンを表示させたいアンカー情報
	//!<			position	[UnityEngine.Vector3]	バルーンを表示させたい位置情報
	public void SetBalloonPosition(DRAROTEC.SysUIAnchorType anchor, UnityEngine.Vector3 position)
	{
		anchorType_ = anchor;
		position_ = position;
		positionSet_ = true;

		// puppet_ is non-null only after cmdCreate's second phase. Before that the values are just
		// stored, and cmdCreate applies them when it builds the balloon.
		if(puppet_ == null)
		{
			return;
		}

		// バルーンをアンカーに収め表示させたい場所に配置する
		DRAROTEC.SysUIPanelManager.GetPanel(panelId_).AddToAnchor(anchorType_, balloon.gameObject);
		// Set after AddToAnchor so the position is relative to the new anchor; only the balloon of
		// the current talkMode is moved.
		balloon.transform.localPosition = position_;
	}

	//-------------------------------------------------------------
	//!< 遷移イベント・会話モードの取得／設定
	public int		eventTransition	{ get { return eventTransition_; } set { eventTransition_ = value; } }
	/// <summary>
	/// Changing this switches which balloon the balloon and transform properties return.
	/// </summary>
	public SimTalkMode	talkMode		{ get { return talkMode_; } set { talkMode_ = value; } }
	
	//-------------------------------------------------------------
	//!< モデルのＩＤ取得
	public int		puppetId		{ get { return puppetId_; } }	

	//-----------------------------------------------------------------
	//!< 管理しているキャラクタ取得
	//!<
	//!< param[in]	[int]chara												キャラID
	//!< return		[SimCtrlTalkPlane]	管理キャラ情報(無い場合、新規に生成)
	public SimCtrlTalkPlane GetPlane(int chara)
	{
		// Planes are matched by chara; a miss creates a new one.
		var plane = planes_.Find(p => { return p.chara == chara; });
		if(plane == null)
		{
			// The new plane hangs under the panel's anchor transform and uses the Chara prefab
			// (index 5), so requests_ must be loaded.
			plane = new SimCtrlTalkPlane(DRAROTEC.SysUIPanelManager.GetPanel(panelId_).GetAnchor(anchorType_).transform, requests_[5].prefab); planes_.Add(plane);
		}
		return plane;
	}

	//-------------------------------------------------------------
	//!< 管理しているキャラクタリスト取得
	//!<
	//!< return		[SimCtrlTalkPlane]	管理キャラ情報
	public List<SimCtrlTalkPlane> GetPlanes()
	{
		// Returns the live list, not a copy; a reference held across release_ points at the
		// discarded list.
		return planes_;
	}

	//------------------------------------------------------------
	//
	// 会話ログ
	//
	//------------------------------------------------------------

	//------------------------------------------------------------
	//!< 会話ログ追加
	//!<
	//!< param[in]:	log		ログ情報(発言者＋メッセージ）
	public void AddLog(SimTalkLog log)
	{
		// No duplicate check or size limit; entries accumulate for the life of this object.
		logs_.Add(log);		
	}
	
	//------------------------------------------------------------
	//!< 会話ログ取得
	//!<
	//!< return:	会話ログ返し
	public List<SimTalkLog> GetLog()
	{
		// The live list is passed straight to SimUITalkLog.Setup in cmdShowTalkLog.
		return logs_;
	}

	//-------------------------------------------------------------------------
	//
	// パブリック関数
	//
	//-------------------------------------------------------------------------

	//-------------------------------------------------------------
	//!< 初期化	(アバター、会話ログは初期化しない)
	public void Initialize()
	{
		// モデル
		puppet.isDisplay = false;

		// モデルID
		puppetId_ = 0;

		// バルーン
		balloon_.balloonType = SimTalkBalloonType.None;
		balloon_.isCursorDisplay = false;
		balloon_.message = string.Empty;

		// バルーンのボタンを非表示にする。
		balloon_.buttonSkip.isDisplay = false;
		// Both balloons are reset identically, so whichever one talkMode selects starts empty with
		// hidden buttons.
		balloon_.buttonLog.isDisplay = false;

		// バルーン
		balloon2D_.balloonType = SimTalkBalloonType.None;
		balloon2D_.isCursorDisplay = false;
		balloon2D_.message = string.Empty;

		// バルーンのボタンを非表示にする。
		balloon2D_.buttonSkip.isDisplay = false;
		balloon2D_.buttonLog.isDisplay = false;

		// 会話ダイアログ
		dialog_.gameObject.SetActive(false);
		
		// 背景
		bg.isEnable = false;
	}

	//-------------------------------------------------------------
	//!< モデルの変更
	//!<
	//!< param[in]:	args[0]	モデルID
	public void cmdChangeModel()
	{
		// Phase 0 decides whether to load and starts the request; phase 1 polls it.
		switch(this.phase)
		{
			case 0:
			{
				// If the same id is requested again, the command finishes at once without loading,
				// e.g. asking for id 0 right after Initialize loads nothing.
				if((int)args[0] == puppetId_)
				{
					Done(null);
					return;
				}

				// モデルのＩＤ
				puppetId_ = (int)args[0];
			
				// リクエスト
				requestPuppet_ = SysResourceLoader.Load(getPuppetName_(puppetId_), DRAROTEC.SysResourceLoadType.Async);

				phase ++;
			}
			break;
		
			case 1:
			{
				// 読み込みが終了するまで待つ
				if(!requestPuppet_.isDone)
				{
					// Returning without Done keeps phase at 1, so the load is checked again on the
					// next call.
					return;
				}
				
				// モデルの初期化
				puppet_.Setup(requestPuppet_.prefab);
				
				Done(null);
			}
			break;
		}
	}

	//-------------------------------------------------------------
	//!< リソースと各オブジェクトの作成
	public void cmdCreate()
	{
		// Phase 0 creates the panel and starts all loads; phase 1 waits for them and builds the
		// objects.
		switch(this.phase)
		{
			case 0:
			{
				// パネル作成
				panelId_ = DRAROTEC.SysUIPanelManager.CreatePanel(true, GetType().Name);
				panel_ = DRAROTEC.SysUIPanelManager.GetPanel(panelId_).panel;
				panel_.depth = 800;

				// レイヤー変更
				GameObject go = panel_.gameObject;
				go.SetLayerRecursively(30, false);

				// リクエスト型を作成。
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
							
				// リソースの読み込み
				for(int i=0;i<(int)ResourceType.Num;i++)
				{
					// All loads are started at once, and phase 1 waits for every one of them.
					requests_[i] = SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
				}

				phase ++;
			}
			break;

			case 1:
			{
				// 読み込みが終了するまで待つ
				for(int i=0;i<(int)ResourceType.Num;i++)
				{
					if(requests_[i].isDone == false)	// リソースの読み込みが終わってない場合 or 読み込みに失敗した場合何もしない。
					{
						// A single unfinished request stops the whole phase until the next call.
						return;
					}
				}

				// バルーン作成
				balloon_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, anchorType_, requests_[(int)ResourceType.BalloonLarge].prefab).GetComponent<SimUITalkBalloon>() as SimUITalkBalloon;
				balloon2D_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, anchorType_, requests_[(int)ResourceType.Balloon2D].prefab).GetComponent<SimUITalkBalloon>() as SimUITalkBalloon;

				// モデル作成
				puppet_ = requests_[(int)ResourceType.TalkPuppet].prefab.InstantiateAsChild(balloon_.trsPuppet).GetComponent<SimUITalkPuppet>() as SimUITalkPuppet;

				// 背景作成
				bg_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.TalkBG].prefab).GetComponent<SimUITalkBG>();

				// 会話以外で使用するダイアログを作成
				dialog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, DRAROTEC.SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Dialog].prefab).GetComponent<SimUITutorialDialog>();

				// Must run after all objects exist, because Initialize dereferences each of them.
				this.Initialize();

				// 指定された表示位置を反映する
				if(positionSet_)
				{
					// Goes through the balloon property, so only the balloon for the current
					// talkMode gets the stored position.
					balloon.transform.localPosition = position_;
				}
				
				Done(null);
			}
			break;
		}
	}

	//-------------------------------------------------------------
	//!< 会話ログ表示
	public void cmdShowTalkLog()
	{
		switch(this.phase)
		{
			case 0:
			{
				// 会話ログ作成
				talkLog_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId_, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.TalkLog].prefab).GetComponent<SimUITalkLog>();
				// Receives the live logs_ list and the panel transform.
				talkLog_.Setup(DRAROTEC.SysUIPanelManager.GetPanel(panelId_).transform, GetLog());
				
				// Cleared before subscribing so a press from an earlier showing cannot close the
				// log immediately.
				pressClose_ = false;
				talkLog_.buttonClose.onPressOn += onPressClose_;

				phase ++;
			}
			break;
			
			case 1:
			{
				// 閉じるボタン
				if(pressClose_ == false)
				{
					// Phase 1 stays active until onPressClose_ sets the flag.
					return;
				}
				
				// Unsubscribed before the button's object is destroyed.
				talkLog_.buttonClose.onPressOn -= onPressClose_;
				
				//会話ログ閉じる
				UnityEngine.Object.Destroy(talkLog_.gameObject);
				// Cleared so release_ does not try to destroy it again.
				talkLog_ = null;
				
				Done(null);
			}
			break;
		}
	}
	
	//-------------------------------------------------------------
	//
	void onPressClose_(int buttonId)
	{
		// Only sets the flag; cmdShowTalkLog polls it and does the closing.
		pressClose_ = true;
	}
	
	//-------------------------------------------------------------
	//!< リソース開放
	public void cmdRelease()
	{
		release_();
		
		Done(null);
	}

	//-------------------------------------------------------------
	//!< 開放
	protected override void OnDestroy()
	{
		// Also releases on destruction, so a missing cmdRelease still frees the panel and assets.
		release_();

		base.OnDestroy();
	}

	//-------------------------------------------------------------
	// 開放
	protected void release_()
	{
		// Each block checks for null and clears its field, so release_ can run more than once,
		// e.g. from cmdRelease and then OnDestroy.
		if(puppet_ != null)
		{
			UnityEngine.Object.Destroy(puppet_.gameObject);
			puppet_ = null;
		}

		if(balloon_ != null)
		{
			UnityEngine.Object.Destroy(balloon_.gameObject);
			balloon_ = null;
		}
		
		if(balloon2D_ != null)
		{
			UnityEngine.Object.Destroy(balloon2D_.gameObject);
			balloon2D_ = null;
		}
		
		if(bg_ != null)
		{
			UnityEngine.Object.Destroy(bg_.gameObject);
			bg_ = null;
		}
		
		if(dialog_ != null)
		{
			UnityEngine.Object.Destroy(dialog_.gameObject);
			dialog_ = null;
		}

		if(talkLog_ != null)
		{
			UnityEngine.Object.Destroy(talkLog_.gameObject);
			talkLog_ = null;
		}
				
		if(planes_ != null)
		{
			foreach(var x in planes_)
			{
				x.Destroy();
			}
			// Replaced rather than cleared, so lists handed out by GetPlanes still hold the
			// destroyed planes.
			planes_ = new List<SimCtrlTalkPlane>();
		}

		if(requests_ != null)
		{
			for(int i=0;i<(int)ResourceType.Num;i++)
			{
				// Assets are unloaded only after the instances made from them have been destroyed
				// above.
				requests_[i].UnloadAsset();
			}
			requests_ = null;
		}

		if(requestPuppet_ != null)
		{
			requestPuppet_.UnloadAsset();
			requestPuppet_ = null;
		}
		
		// The panel is destroyed last, after the objects instantiated into it.
		if(panelId_ != DRAROTEC.SysUIPanelId.None)
		{
			DRAROTEC.SysUIPanelManager.DestroyPanel(panelId_);

			panelId_	= SysUIPanelId.None;
			panel_		= null;
		}
	}

	//-------------------------------------------------------------
	// プレファブ名の取得
	string getPuppetName_(int id)
	{
		// The id fills both the folder and the file name with {0:d3}, e.g. id 7 gives
		// navi_007/navi_007.prefab.
		return "Assets/DLC/Talk/navi_{0:d3}/navi_{0:d3}.prefab".FormatString(id);
	}
}
}
