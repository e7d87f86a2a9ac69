/*
 * Drives a medal-exchange cell with a scrolling banner strip. It exposes the cell's buttons, shows
 * the medal count and mission number, and updates the banner caption from the selected banner.
 * SetupLayer puts the panel on a culling layer and makes the clipping camera render only that
 * layer, clipped to the frame plus one extra widget. SetBannerInfo and SetAlchemyBannerInfo
 * compare the panel's x position with the one from their previous call to tell when scrolling has
 * settled.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
public class SimUIGachaMedalExchange : MonoBehaviour {
	[SerializeField]
	private SimUIButton _button;
	[SerializeField]
	private UILabel _labelMedal;
	[SerializeField]
	private UILabel _labelLimit;
	[SerializeField]
	private SimUICell _cell;
	[SerializeField]
	private GameObject _inactive;
	[SerializeField]
	private UILabel[] _labelMissionNo;
	
	[SerializeField]
	private SimUITextureLoader _texBanner;
	[SerializeField]
	private UILabel _labelMonster;
	[SerializeField]
	private UILabel _labelLimitBanner;
	[SerializeField]
	private SimUIScrollBanner _scrollBanner;
	[SerializeField]
	private UIPanel _panel;
	[SerializeField]
	private UIWidget _widgetFrame;
	[SerializeField]
	private SimUIClippingCamera _clippingCamera;
	[SerializeField]
	private UIPanel _arrowPanel;
	[SerializeField]
	private SimUIButton _arrowLeftButton;
	[SerializeField]
	private SimUIButton _arrowRightButton;
	[SerializeField]
	private SimUIButton _nextSceneButton;
	[SerializeField]
	private SimUIButton _helpButton;
	
	/// <summary>
	/// Layer index resolved in SetupLayer from the culling number.
	/// </summary>
	private int layer_;
	/// <summary>
	/// Panel x recorded at the previous banner-info call; it is 0 before the first call.
	/// </summary>
	private float panelPosX_;

	//--------------------
	//  Public Methods
	//--------------------
	public SimUIButton button
	{
		get
		{
			return _button;
		}
	}
	
	public SimUIButton arrowLeftButton
	{
		get
		{
			return _arrowLeftButton;
		}
	}
	
	public SimUIButton arrowRightButton
	{
		get
		{
			return _arrowRightButton;
		}
	}
	
	public SimUIButton nextSceneButton
	{
		get
		{
			return _nextSceneButton;
		}
	}
	
	public SimUIButton helpButton
	{
		get
		{
			return _helpButton;
		}
	}
	
	public int medal
	{
		set
		{
			_labelMedal.text = value.ToString();
		}
	}
	
	public GameObject inactive
	{
		get
		{
			return _inactive;
		}
	}
	
	public int openMission
	{
		set
		{
			string text = value.ToString();
			// Both mission labels show the same number.
			_labelMissionNo[0].text = text;
			_labelMissionNo[1].text = text;
		}
	}
	
	public SimUIScrollBanner scrollBanner
	{
		get
		{
			return _scrollBanner;
		}
	}
	
	public void SetupLayer(int cullingNo, UIWidget additionalClipping)
	{
		layer_ = LayerMask.NameToLayer(SimHunterUtil.GetCullingLayerName(cullingNo));
		_panel.gameObject.layer = layer_;
		// A mask with only that layer's bit set; e.g. layer 9 gives 512.
		_clippingCamera.GetComponent<Camera>().cullingMask = 1 << layer_;
		_clippingCamera.widget = _widgetFrame;
		// The extra widget is appended to the camera's clipping list alongside the frame.
		_clippingCamera.additionalWidgets.Add(additionalClipping);
		// The arrow panel is optional; when present it shares the layer so the same camera draws
		// it.
		if (_arrowPanel != null) {
			_arrowPanel.gameObject.layer = layer_;
		}
	}
	
	public void SetupScrollBanner(SimJsonGachaLineup gachaLineup)
	{
		// 所持メダル数
		if (_labelMedal != null) {
			// The medal count is read from the home user data only when the label exists.
			medal = SimParamManager.jsonHome.userParam.coin;
		}
		_labelMonster.text = string.Empty;
		_labelLimitBanner.text = string.Empty;
	}

	public void SetupBannerNoneButton(SimJsonGachaLineup gachaLineup)
	{
		SetupScrollBanner(gachaLineup);
		button.isDisplay = false;
		// Fixed height for the layout without the exchange button.
		_cell.height = 420;
		_inactive.SetActive(false);

	}

	public void SetBannerInfo(SimJsonGachaLineup gachaLineup)
	{
		if (scrollBanner.banners.Length == 0) {
			return;
		}
		// The caption changes only when the panel moved less than one unit since the last call;
		// e.g. 100 to 100.4 updates it, while 100 to 130 leaves it. The recorded position is
		// updated either way.
		float deltaPosX = _panel.transform.localPosition.x - panelPosX_;
		
		if (_panel.transform.localPosition.x == panelPosX_ ||
			(deltaPosX < 1 && deltaPosX > -1)) {
			_labelMonster.text = string.Empty;
			// selectCellNum indexes the lineup's banners, while the empty check looks at
			// scrollBanner.banners, so the two arrays must line up.
			_labelLimitBanner.text = gachaLineup.banners[scrollBanner.selectCellNum].text;
		}
		panelPosX_ = _panel.transform.localPosition.x;
	}
	public void SetAlchemyBannerInfo(SimJsonGachaLineup gachaLineup)
	{
		if (scrollBanner.banners.Length == 0) {
			return;
		}
		float deltaPosX = _panel.transform.localPosition.x - panelPosX_;
		
		if (_panel.transform.localPosition.x == panelPosX_ ||
			(deltaPosX < 1 && deltaPosX > -1)) {
			_labelMonster.text = string.Empty;
			// Same as SetBannerInfo, but the caption comes from alchemyBanners.
			_labelLimitBanner.text = gachaLineup.alchemyBanners[scrollBanner.selectCellNum].text;
		}
		panelPosX_ = _panel.transform.localPosition.x;
	}
}
}
