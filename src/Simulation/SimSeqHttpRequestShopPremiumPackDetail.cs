/*
 * Requests premium pack details from the server at a fixed path, sending id and service as form
 * fields only when they have been assigned. The JSON reply is parsed into a result object. That
 * object's res, msg and stat fields back the base class's code, message and status queries. In
 * dummy-server mode, a dummy-server sequence supplies the result instead.
 */
namespace Simulation
{
using UnityEngine;


public class SimSeqHttpRequestShopPremiumPackDetail : SimSeqHttpRequestBase
{
    private int    __id;
    /// <summary>
    /// Assigning id also marks it as set, so an explicit 0 is still sent once assigned.
    /// </summary>
    public int    id          { get { return __id; } set { __id = value; id__set = true; } }
    private bool id__set  = false;
    private int    __service;
    public int    service          { get { return __service; } set { __service = value; service__set = true; } }
    private bool service__set  = false;
    private SimJsonShopPremiumPackDetail __jsonResult = null;
    public SimJsonShopPremiumPackDetail jsonResult {
        get { return __jsonResult; }
    }

    private DRAROTEC.SysCommandRequest request_;
    protected override string url { get { return "/socialsv/shop/ShopPremiumPackDetail.do";}}
    protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
    {
        if(id__set){
            httpRequest.AddField("id", this.id.ToString());
        }
        if(service__set){
            httpRequest.AddField("service", this.service.ToString());
        }
    }
    protected override object Deserialize(string __jsonText)
    {
        this.__jsonResult = SimJsonShopPremiumPackDetailSerializer.DeserializeJsonReader(new DRAROTEC.SysJsonReader(__jsonText));
        return __jsonResult;
    }
    protected override void cmdDummyServer()
    {
        // Phase 0 starts the dummy-server sequence and waits on it; phase 1 takes that sequence's
        // result and finishes.
        switch (this.phase) {
        case 0:
            this.WaitSequence(setupDummyServer_(new SimSeqDummyServerShopPremiumPackDetail(this)));
            this.phase++;
            break;
        case 1:
            this.__jsonResult = (this.lastRequest.result as SimJsonShopPremiumPackDetail);
            this.Done(__jsonResult);
            break;
        }
    }
	/// <summary>
	/// Before any result exists, these report -1, or an empty message.
	/// </summary>
	protected override int		GetResCode()		{   if(this.__jsonResult==null){ return (-1); }  return this.__jsonResult.res;   }
	protected override string	GetErrorMessage()	{   if(this.__jsonResult==null){ return string.Empty; }  return this.__jsonResult.msg;   }
	protected override int		GetResStatus()		{   if(this.__jsonResult==null){ return (-1); }  return this.__jsonResult.stat;   }
};
} // namespace Simulation
