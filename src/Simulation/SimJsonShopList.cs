/*
 * Holds the shop-list response: the res, msg and stat status fields, then catalogs, bonuses,
 * premium packs, banners and items as arrays. Arrays start empty and msg starts as an empty
 * string, so a new instance has no null fields.
 */
using DRAROTEC;

namespace Simulation
{
    //
    // SimJsonShopList
    //

    public class SimJsonShopList
    {
        public int res;
        public string msg = string.Empty;
        public int stat;
        public Simulation.SimJsonShopCatalog[] list = new Simulation.SimJsonShopCatalog[0];
        public Simulation.SimJsonCpShopBonus[] cpBonusList = new Simulation.SimJsonCpShopBonus[0];
        public Simulation.SimJsonPremiumPackInfo[] premiumPackList = new Simulation.SimJsonPremiumPackInfo[0];
        public Simulation.SimJsonBannerData[] banners = new Simulation.SimJsonBannerData[0];
        public bool isItemBadge;
        public int extendMax;
        public Simulation.SimJsonItemData[] items = new Simulation.SimJsonItemData[0];
    }
}
