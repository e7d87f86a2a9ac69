/*
 * Builds the HTTP request sequence that fetches one page of presents, together with a dummy server
 * that answers it locally. A caller assigns any of the filter properties; each setter also marks
 * its parameter as assigned, and setupField_ sends only the marked ones as form fields.
 * Deserialize parses the response text into a SimJsonPresentList, which backs jsonResult and the
 * result code, message and status getters. In dummy-server mode, cmdDummyServer runs the dummy
 * server as a sub-sequence over two phase steps and takes its result instead.
 */
using Simulation;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    /// <summary>
    /// Answers a present list request without a network call by completing at once with a blank
    /// SimJsonPresentList.
    /// </summary>
    public class SimSeqDummyServerPresentList : SimSeqHttpDummyServerBase
    {
        SimSeqHttpRequestPresentList request_;

        public SimSeqDummyServerPresentList(SimSeqHttpRequestPresentList request)
        {
            this.request_ = request;
        }

        /// <summary>
        /// Completes immediately with a new SimJsonPresentList, so the caller sees res 0, stat 0,
        /// an empty message and an empty list.
        /// </summary>
        protected override void cmdEntry()
        {
            var __jsonResult = new SimJsonPresentList();
            Done(__jsonResult);
        }

    }
    // 一覧取得
    // Param val potato: ゲームを個別に識別するための値 0:YellowBoard 1:TowerOfMonsters
    // Param val page: ページ数（使用しない場合なし）
    // Param val isNotGear:ギア以外
    // Param val isNormal:   ノーマル
    // Param val isExp:  経験値
    // Param val isGold: ゴールド
    // Param val isEvolve:進化の輝石（低）
    // Param val isBreed:進化の輝石（高）
    // Param val isR12:  レアリティ二すたー１．２
    // Param val isR3:   レアリティ二すたー３
    // Param val isR4:   レアリティ二すたー４
    // Param val isR5:   レアリティ二すたー５
    // Param val isR6:   レアリティ二すたー６
    // Param val isR7:   レアリティ二すたー７
    // Param val isFire: 属性 1:火
    // Param val isWater:属性 2:水
    // Param val isWood: 属性 3:木
    // Param val isLight:属性 4:光
    // Param val isDark: 属性 5:闇
    // Param val isBeast:種族 1:獣
    // Param val isAquatic:種族 2:水
    // Param val isDragon:種族 3:龍
    // Param val isGodBeast:種族 4:神獣
    // Param val isInsect: 種族 5:虫
    // Param val isGenesis:種族 6:創世神
    // Param val isHead: モンスターパート 1:頭
    // Param val isLimbs:モンスターパート 2:腕
    // Param val isBody: モンスターパート 3:胴
    // Param val isWeapon: モンスターパート 4:武器
    public class SimSeqHttpRequestPresentList : SimSeqHttpRequestBase
    {
        /// <summary>
        /// Each setter stores the value and raises its matching __set flag. Nothing in this class
        /// lowers a flag, so once a property is assigned it is sent on every later setupField_
        /// call, even if it is set back to its default.
        /// </summary>
        public string potato { get { return __potato; } set { __potato = value; __potato__set = true; } }
        /// <summary>
        /// page is sent only after it has been assigned, so an unassigned page leaves the field out
        /// rather than sending 0.
        /// </summary>
        public int page { get { return __page; } set { __page = value; __page__set = true; } }
        /// <summary>
        /// The boolean filters work the same way: unassigned ones are left out of the request,
        /// while assigning false still sends the field with the value False.
        /// </summary>
        public bool isNotGear { get { return __isNotGear; } set { __isNotGear = value; __isNotGear__set = true; } }
        public bool isNormal { get { return __isNormal; } set { __isNormal = value; __isNormal__set = true; } }
        public bool isExp { get { return __isExp; } set { __isExp = value; __isExp__set = true; } }
        public bool isGold { get { return __isGold; } set { __isGold = value; __isGold__set = true; } }
        public bool isEvolve { get { return __isEvolve; } set { __isEvolve = value; __isEvolve__set = true; } }
        public bool isBreed { get { return __isBreed; } set { __isBreed = value; __isBreed__set = true; } }
        public bool isR12 { get { return __isR12; } set { __isR12 = value; __isR12__set = true; } }
        public bool isR3 { get { return __isR3; } set { __isR3 = value; __isR3__set = true; } }
        public bool isR4 { get { return __isR4; } set { __isR4 = value; __isR4__set = true; } }
        public bool isR5 { get { return __isR5; } set { __isR5 = value; __isR5__set = true; } }
        public bool isR6 { get { return __isR6; } set { __isR6 = value; __isR6__set = true; } }
        public bool isR7 { get { return __isR7; } set { __isR7 = value; __isR7__set = true; } }
        public bool isFire { get { return __isFire; } set { __isFire = value; __isFire__set = true; } }
        public bool isWater { get { return __isWater; } set { __isWater = value; __isWater__set = true; } }
        public bool isWood { get { return __isWood; } set { __isWood = value; __isWood__set = true; } }
        public bool isLight { get { return __isLight; } set { __isLight = value; __isLight__set = true; } }
        public bool isDark { get { return __isDark; } set { __isDark = value; __isDark__set = true; } }
        public bool isBeast { get { return __isBeast; } set { __isBeast = value; __isBeast__set = true; } }
        public bool isAquatic { get { return __isAquatic; } set { __isAquatic = value; __isAquatic__set = true; } }
        public bool isDragon { get { return __isDragon; } set { __isDragon = value; __isDragon__set = true; } }
        public bool isGodBeast { get { return __isGodBeast; } set { __isGodBeast = value; __isGodBeast__set = true; } }
        public bool isInsect { get { return __isInsect; } set { __isInsect = value; __isInsect__set = true; } }
        public bool isGenesis { get { return __isGenesis; } set { __isGenesis = value; __isGenesis__set = true; } }
        public bool isHead { get { return __isHead; } set { __isHead = value; __isHead__set = true; } }
        public bool isLimbs { get { return __isLimbs; } set { __isLimbs = value; __isLimbs__set = true; } }
        public bool isBody { get { return __isBody; } set { __isBody = value; __isBody__set = true; } }
        public bool isWeapon { get { return __isWeapon; } set { __isWeapon = value; __isWeapon__set = true; } }

        /// <summary>
        /// Backing values, each paired with a flag that records whether its property was ever
        /// assigned; the flags, not the values, decide what is sent.
        /// </summary>
        private string __potato;
        private bool __potato__set;
        private int __page;
        private bool __page__set;
        private bool __isNotGear;
        private bool __isNotGear__set;
        private bool __isNormal;
        private bool __isNormal__set;
        private bool __isExp;
        private bool __isExp__set;
        private bool __isGold;
        private bool __isGold__set;
        private bool __isEvolve;
        private bool __isEvolve__set;
        private bool __isBreed;
        private bool __isBreed__set;
        private bool __isR12;
        private bool __isR12__set;
        private bool __isR3;
        private bool __isR3__set;
        private bool __isR4;
        private bool __isR4__set;
        private bool __isR5;
        private bool __isR5__set;
        private bool __isR6;
        private bool __isR6__set;
        private bool __isR7;
        private bool __isR7__set;
        private bool __isFire;
        private bool __isFire__set;
        private bool __isWater;
        private bool __isWater__set;
        private bool __isWood;
        private bool __isWood__set;
        private bool __isLight;
        private bool __isLight__set;
        private bool __isDark;
        private bool __isDark__set;
        private bool __isBeast;
        private bool __isBeast__set;
        private bool __isAquatic;
        private bool __isAquatic__set;
        private bool __isDragon;
        private bool __isDragon__set;
        private bool __isGodBeast;
        private bool __isGodBeast__set;
        private bool __isInsect;
        private bool __isInsect__set;
        private bool __isGenesis;
        private bool __isGenesis__set;
        private bool __isHead;
        private bool __isHead__set;
        private bool __isLimbs;
        private bool __isLimbs__set;
        private bool __isBody;
        private bool __isBody__set;
        private bool __isWeapon;
        private bool __isWeapon__set;
        /// <summary>
        /// Holds the last parsed or dummy-server result; it stays null until a response arrives,
        /// and the three status getters check for that.
        /// </summary>
        private SimJsonPresentList __jsonResult;

        /// <summary>
        /// Endpoint path for this request, handed to the base class.
        /// </summary>
        protected override string url {
            get { return "/socialsv/game/present/PresentList.do"; }
        }
        
        /// <summary>
        /// Adds one form field per assigned property, named after it, in declaration order. Values
        /// come from ToString, so a bool becomes True or False and an int becomes its decimal
        /// digits.
        /// </summary>
        protected override void setupField_(SysHttpRequest httpRequest)
        {
            // potato is already a string, so ToString returns the same text.
            if(__potato__set) { httpRequest.AddField("potato", __potato.ToString()); }
            if(__page__set) { httpRequest.AddField("page", __page.ToString()); }
            if(__isNotGear__set) { httpRequest.AddField("isNotGear", __isNotGear.ToString()); }
            if(__isNormal__set) { httpRequest.AddField("isNormal", __isNormal.ToString()); }
            if(__isExp__set) { httpRequest.AddField("isExp", __isExp.ToString()); }
            if(__isGold__set) { httpRequest.AddField("isGold", __isGold.ToString()); }
            if(__isEvolve__set) { httpRequest.AddField("isEvolve", __isEvolve.ToString()); }
            if(__isBreed__set) { httpRequest.AddField("isBreed", __isBreed.ToString()); }
            if(__isR12__set) { httpRequest.AddField("isR12", __isR12.ToString()); }
            if(__isR3__set) { httpRequest.AddField("isR3", __isR3.ToString()); }
            if(__isR4__set) { httpRequest.AddField("isR4", __isR4.ToString()); }
            if(__isR5__set) { httpRequest.AddField("isR5", __isR5.ToString()); }
            if(__isR6__set) { httpRequest.AddField("isR6", __isR6.ToString()); }
            if(__isR7__set) { httpRequest.AddField("isR7", __isR7.ToString()); }
            if(__isFire__set) { httpRequest.AddField("isFire", __isFire.ToString()); }
            if(__isWater__set) { httpRequest.AddField("isWater", __isWater.ToString()); }
            if(__isWood__set) { httpRequest.AddField("isWood", __isWood.ToString()); }
            if(__isLight__set) { httpRequest.AddField("isLight", __isLight.ToString()); }
            if(__isDark__set) { httpRequest.AddField("isDark", __isDark.ToString()); }
            if(__isBeast__set) { httpRequest.AddField("isBeast", __isBeast.ToString()); }
            if(__isAquatic__set) { httpRequest.AddField("isAquatic", __isAquatic.ToString()); }
            if(__isDragon__set) { httpRequest.AddField("isDragon", __isDragon.ToString()); }
            if(__isGodBeast__set) { httpRequest.AddField("isGodBeast", __isGodBeast.ToString()); }
            if(__isInsect__set) { httpRequest.AddField("isInsect", __isInsect.ToString()); }
            if(__isGenesis__set) { httpRequest.AddField("isGenesis", __isGenesis.ToString()); }
            if(__isHead__set) { httpRequest.AddField("isHead", __isHead.ToString()); }
            if(__isLimbs__set) { httpRequest.AddField("isLimbs", __isLimbs.ToString()); }
            if(__isBody__set) { httpRequest.AddField("isBody", __isBody.ToString()); }
            if(__isWeapon__set) { httpRequest.AddField("isWeapon", __isWeapon.ToString()); }
        }
        
        /// <summary>
        /// Parses the response body from its start and keeps the record in __jsonResult, for
        /// jsonResult and the status getters, while also returning it to the caller.
        /// </summary>
        protected override object Deserialize(string __jsonText)
        {
            __jsonResult = SimJsonPresentListSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
            return __jsonResult;
        }

        /// <summary>
        /// Null until a response has been parsed or a dummy result collected.
        /// </summary>
        public SimJsonPresentList jsonResult { get { return __jsonResult; } }

        /// <summary>
        /// Works as a two-step sequence keyed on phase. Step 0 starts the dummy server as a waited
        /// sub-sequence and advances phase, so the next call reads its result instead of starting a
        /// second server. Step 1 takes that result and finishes this sequence.
        /// </summary>
        protected override void cmdDummyServer()
        {
            switch(phase) {
            case 0:
                WaitSequence(setupDummyServer_(new SimSeqDummyServerPresentList(this)));
                ++phase;
                break;
            case 1:
                // The as cast yields null when the result is not a SimJsonPresentList; in that
                // case the getters report -1, an empty message and -1.
                __jsonResult = lastRequest.result as SimJsonPresentList;
                Done(__jsonResult);
                break;
            }
        }

        /// <summary>
        /// -1 means no response is available; otherwise res is returned unchanged. GetResStatus
        /// follows the same rule for stat, and GetErrorMessage returns an empty string in place of
        /// msg.
        /// </summary>
        protected override int GetResCode() {
            if(__jsonResult == null) return -1;
            return __jsonResult.res;
        }

        protected override string GetErrorMessage() {
            if(__jsonResult == null) return string.Empty;
            return __jsonResult.msg;
        }

        protected override int GetResStatus() {
            if(__jsonResult == null) return -1;
            return __jsonResult.stat;
        }
    }
}
