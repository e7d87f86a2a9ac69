/*
 * Drives the badges and selection highlights of the menu buttons through inspector-assigned
 * objects. Count setters show a badge only for positive values and cap the label at 999, select
 * setters tolerate unassigned highlight objects, and mark setters toggle their badge directly.
 * Guild and GvG indicators are recomputed in every Update: the guild mark and count alternate each
 * second when both apply, and the state stored by SetMarkButtonGvG becomes a countdown, an open
 * marker or nothing, depending on the status and the current client time.
 */
#pragma warning disable 0109
using UnityEngine;
using System;

namespace Simulation {
// サブメニュー下記ボタンの表示制御
public class SimUIMenuButtons : MonoBehaviour {

    //ギルドボタンの通知表示 メッセージ と ギルドアイテム申請数で表示を交互に切り替え
    float guildCounter_;
    /// <summary>
    /// Set by markButtonGuild and numberButtonGuild; updateMarkButtonGuild_ turns them into badge
    /// visibility.
    /// </summary>
    bool  guildMark_;
    bool  guildMarkNum_;

    //GvGボタン状態、予選一覧取得時点の時間
    int gvgStatus_;
    long startTime_;

    //ホームメニュー
    [SerializeField] SimUIButton _buttonHome;
    [SerializeField] GameObject _buttonHomeBatch;

    //对战
    [SerializeField] SimUIButton _buttonPvp;
    [SerializeField] GameObject _buttonPvpBatch;

    //装备
    [SerializeField] SimUIButton _buttonEquip;
    [SerializeField] UILabel _labelButtonEquip;
    [SerializeField] GameObject _buttonEquipBatch;

    //公会
    [SerializeField] SimUIButton _buttonGuild;
    [SerializeField] GameObject _buttonGuildMark;
    [SerializeField] UILabel _labelButtonGuild;
    [SerializeField] GameObject _buttonGuildNum;
    [SerializeField] GameObject _buttonGvGOpen;
    [SerializeField] GameObject _buttonGvGReady;
    [SerializeField] UILabel _labelGvGReady;

    //召唤
    [SerializeField] SimUIButton _buttonGacha;
    [SerializeField] UILabel _labelButtonGacha;
    [SerializeField] GameObject _buttonGachaBatch;
    [SerializeField] GameObject _buttonGachaMark;

    //商店
    [SerializeField] SimUIButton _buttonShop;
    [SerializeField] GameObject _buttonShopBatch;

    //どのボタンが选择を判別する
    [SerializeField] GameObject _selectHome;
    [SerializeField] GameObject _selectPvp;
    [SerializeField] GameObject _selectEquip;
    [SerializeField] GameObject _selectGuild;
    [SerializeField] GameObject _selectGacha;
    [SerializeField] GameObject _selectShop;
    [SerializeField] Animation _rootAnimation;

    public SimUIButton buttonHome
    {
        get {return _buttonHome;}
    }

    public bool markButtonHome
    {
        set {_buttonHomeBatch.SetActive(value);}
    }

    public SimUIButton buttonPvp
    {
        get {return _buttonPvp;}
    }

    public bool markButtonPvp
    {
        set {_buttonPvpBatch.SetActive(value);}
    }

    public SimUIButton buttonEquip
    {
        get {return _buttonEquip;}
    }

    public int numberButtonEquip
    {
        set
        {
            _buttonEquipBatch.SetActive(value > 0);
            // A count of 1500 shows "999". Zero or below hides the badge, but the label is still
            // written.
            _labelButtonEquip.text = (value > 999 ? 999 : value).ToString();
        }
    }

    public SimUIButton buttonGuild
    {
        get {return _buttonGuild;}
    }

    public bool markButtonGuild
    {
        set
        {
            guildMark_ = value;
            updateMarkButtonGuild_();
        }
    }

    public int numberButtonGuild
    {
        set
        {
            // Records whether a count exists and refreshes at once rather than waiting for the
            // next Update.
            guildMarkNum_ = value > 0;
            _labelButtonGuild.text = (value > 999 ? 999 : value).ToString();
            updateMarkButtonGuild_();
        }
    }

    public SimUIButton buttonGacha
    {
        get {return _buttonGacha;}
    }

    public int numberButtonGacha
    {
        set
        {
            _buttonGachaBatch.SetActive(value > 0);
            _labelButtonGacha.text = (value > 999 ? 999 : value).ToString();
        }
    }

    public bool markButtonGacha
    {
        set
        {
            _buttonGachaMark.SetActive(value);
        }
    }

    public SimUIButton buttonShop
    {
        get {return _buttonShop;}
    }

    public bool markButtonShop
    {
        set
        {
            _buttonShopBatch.SetActive(value);
        }
    }
    /// <summary>
    /// Only stores the values; the indicator changes on the next Update.
    /// </summary>
    public void SetMarkButtonGvG(int status, long startTime)
    {
        gvgStatus_ = status;
        startTime_ = startTime;
    }

    public bool selectHome
    {
        // Highlight objects may be unassigned, so each select setter checks for null.
        set {if (_selectHome != null) {_selectHome.SetActive(value);}}
    }

    public bool selectPvp
    {
        set {if (_selectPvp != null) {_selectPvp.SetActive(value);}}
    }

    public bool selectEquip
    {
        set {if (_selectEquip != null) {_selectEquip.SetActive(value);}}
    }

    public bool selectGuild
    {
        set {if (_selectGuild != null) {_selectGuild.SetActive(value);}}
    }

    public bool selectGacha
    {
        set {if (_selectGacha != null) {_selectGacha.SetActive(value);}}
    }

    public bool selectShop
    {
        set {if (_selectShop != null) {_selectShop.SetActive(value);}}
    }

    public Animation inAnimation
    {
        get {return _rootAnimation;}
    }

    //ギルドボタンの表示を切り替える
    void Update()
    {
        updateMarkButtonGuild_();
        updateMarkButtonGvG_();
    }

    void updateMarkButtonGuild_()
    {
        guildCounter_ += Time.deltaTime;
        // guildCounter_ accumulates seconds, and showNumber is true in odd whole seconds: 0.5 s
        // gives 0 (false) and 1.3 s gives 1 (true).
        bool showNumber = ((int)(guildCounter_ / 1.0f)) % 2 == 1;

        // With both a mark and a count, the mark shows in odd seconds and the count in even ones;
        // otherwise each follows its own flag.
        if (guildMark_ && guildMarkNum_)
        {
            _buttonGuildMark.SetActive(guildMark_ && showNumber);
            _buttonGuildNum.SetActive(guildMarkNum_ && !showNumber);
        }
        else
        {
            _buttonGuildMark.SetActive(guildMark_);
            _buttonGuildNum.SetActive(guildMarkNum_);
        }
    }

    void updateMarkButtonGvG_()
    {
        int gvgState = gvgStatus_;
        long currentTime = DRAROTEC.SysTime.clientTime;

        // Status 1 whose start time has already passed is shown as status 2.
        if (gvgState == 1 && startTime_ < currentTime)
        {
            gvgState = 2;
        }

        switch (gvgState)
        {
            case 1:
                _buttonGvGReady.SetActive(true);
                _buttonGvGOpen.SetActive(false);
                // The time difference is divided by 1000 into milliSecond, then by 60 into minute
                // and by 60 again into hour, and minute keeps the remainder. Example: a difference
                // of 5,430,000 gives 5430, 90 and 1, so minute is 30 and the label reads 01:30.
                long milliSecond = (startTime_ - currentTime) / 1000;
                long minute = milliSecond / 60;
                long hour = minute / 60;
                minute = minute - (hour * 60);

                // Differences of 100 hours or more are shown as 99:59.
                if (100 <= hour)
                {
                    hour = 99;
                    minute = 59;
                }

                // Under a minute, only milliSecond is shown: a difference of 42000 gives "42".
                if (hour == 0 && minute == 0)
                {
                    _labelGvGReady.text = String.Format("{0:d2}", milliSecond);
                }
                else
                {
                    _labelGvGReady.text = String.Format("{0:d2}:{1:d2}", hour, minute);
                }
                break;

            case 2:
                _buttonGvGReady.SetActive(false);
                _buttonGvGOpen.SetActive(true);
                break;

            // Any other status hides both GvG objects.
            default:
                _buttonGvGReady.SetActive(false);
                _buttonGvGOpen.SetActive(false);
                break;
        }
    }
}

} // Simulation
