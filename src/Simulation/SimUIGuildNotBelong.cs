/*
 * Fills the guild panel for a player who belongs to no guild: it exposes the make, search,
 * recruiting, help and information buttons and shows either the next guild-vs-guild event or a
 * banner. Setup stores the guild info, SetupGvGClose picks the banner or the schedule depending on
 * whether a title is present, and SetupGvGOpen always shows the schedule. Serialized references
 * come from the scene or prefab, and release_ has an empty body.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
  public class SimUIGuildNotBelong : MonoBehaviour
  {
    /// <summary>
    /// Data last passed to Setup, SetupGvGClose and SetupGvGOpen; only jsonData is readable from
    /// outside.
    /// </summary>
    private SimJsonGuildInfo jsonData_;
    private SimJsonGvGCloseData jsonGvGCloseData_;
    private SimJsonGvGOpenData jsonGvGOpenData_;

    [SerializeField] private SimUIButton _buttonMake;
    [SerializeField] private GameObject _goMakeNG;

    [SerializeField] private SimUIButton _buttonSearch;

    [SerializeField] private SimUIButton _buttonRecruiting;
    [SerializeField] private GameObject _badgeRecruiting;
    [SerializeField] private GameObject _goRecruitingNG;

    [SerializeField] private SimUIButton _buttonHelp;

    [SerializeField] private GameObject _goOpenSchedule;

    [SerializeField] private SimUIButton _buttonInformation;

    [SerializeField] private GameObject _goOpenInfo;
    [SerializeField] private UILabel _labelNextTitle;
    [SerializeField] private UILabel _labelHoldingDate;
    [SerializeField] private UILabel _labelHoldingTime;

    [SerializeField] private GameObject _goPreOpenInfo;
    [SerializeField] private SimUITextureLoader _textureBanner;

#region Property

    public SimJsonGuildInfo jsonData
    {
      get { return jsonData_; }
    }

    public SimUIButton buttonMake
    {
      get { return _buttonMake; }
    }

    public SimUIButton buttonSearch
    {
      get { return _buttonSearch; }
    }

    public SimUIButton buttonRecruiting
    {
      get { return _buttonRecruiting; }
    }

    /// <summary>
    /// Write-only setter that shows or hides the recruiting badge.
    /// </summary>
    public bool badgeRecruiting
    {
      set { _badgeRecruiting.SetActive(value); }
    }

    /// <summary>
    /// Both NG texts are always shown or hidden together.
    /// </summary>
    public bool dispTextNG
    {
      set
      {
        _goMakeNG.SetActive(value);
        _goRecruitingNG.SetActive(value);
      }
    }

    public SimUIButton buttonHelp
    {
      get { return _buttonHelp; }
    }

    public GameObject goOpenSchedule
    {
      get { return _goOpenSchedule; }
    }

    public SimUIButton buttonInformation
    {
      get { return _buttonInformation; }
    }

#endregion

    public void Awake()
    {
    }

    public void Setup(SimJsonGuildInfo jsonData)
    {
      // release_ has an empty body, so this only replaces the stored guild info.
      release_();

      jsonData_ = jsonData;
    }

    public void SetupGvGClose(SimJsonGvGCloseData jsonGvGCloseData)
    {
      jsonGvGCloseData_ = jsonGvGCloseData;

      // A null or empty title shows the pre-open banner instead of the schedule; the banner id is
      // zero-padded to eight digits, so 42 becomes 00000042.
      if (jsonGvGCloseData_.title.IsNullOrEmpty()) {
        _goPreOpenInfo.SetActive(true);
        _goOpenInfo.SetActive(false);

        _textureBanner.filename = string.Format("Assets/DLC/2DTextures/Main_Banners/banner_main_{0:D8}.png", jsonGvGCloseData_.bannerId);

      } else {
        _goOpenInfo.SetActive(true);
        _goPreOpenInfo.SetActive(false);

        _labelNextTitle.text = jsonGvGCloseData_.title;

        // Unix times are turned into local dates; the date label shows only the start day, and the
        // time label shows start and end as hour and minute.
        DateTime dtStart = SysUnixTime.ConvertDateTime(jsonGvGCloseData_.startTime, SysTimeLocale.Default);
        DateTime dtEnd   = SysUnixTime.ConvertDateTime(jsonGvGCloseData_.endTime,   SysTimeLocale.Default);

        _labelHoldingDate.text = SysTextData.GetText("common_yymmdd", new string[] { dtStart.Year.ToString(), dtStart.Month.ToString("00"), dtStart.Day.ToString("00") });
        _labelHoldingTime.text = SysTextData.GetText("guild_gvg_time_span", new string[] { dtStart.Hour.ToString("00"), dtStart.Minute.ToString("00"),
                                                                                           dtEnd.Hour.ToString("00"),   dtEnd.Minute.ToString("00")     });
      }
    }

    /// <summary>
    /// Unlike the close variant there is no banner branch: the schedule is shown even when the
    /// title is empty.
    /// </summary>
    public void SetupGvGOpen(SimJsonGvGOpenData jsonGvGOpenData)
    {
      jsonGvGOpenData_ = jsonGvGOpenData;

      _goOpenInfo.SetActive(true);
      _goPreOpenInfo.SetActive(false);

      _labelNextTitle.text = jsonGvGOpenData_.title;

      DateTime dtStart = SysUnixTime.ConvertDateTime(jsonGvGOpenData_.startTime, SysTimeLocale.Default);
      DateTime dtEnd = SysUnixTime.ConvertDateTime(jsonGvGOpenData_.endTime, SysTimeLocale.Default);

      _labelHoldingDate.text = SysTextData.GetText("common_yymmdd", new string[] { dtStart.Year.ToString(), dtStart.Month.ToString("00"), dtStart.Day.ToString("00") });
      _labelHoldingTime.text = SysTextData.GetText("guild_gvg_time_span", new string[] { dtStart.Hour.ToString("00"), dtStart.Minute.ToString("00"),
                                                                                         dtEnd.Hour.ToString("00"),   dtEnd.Minute.ToString("00")     });
    }

    private void OnDestroy()
    {
      // Calls the same empty release_ as Setup.
      release_();
    }

#region Local

    private void release_()
    {

    }

#endregion
  }
}
