/*
 * Places icon chips for dropped items onto UI placeholders. It walks the items enumerated from
 * BattleContext.Instance as integer pairs. For each item, the first value's high part picks either
 * a named sprite family on the second chip prefab or a per-item texture on the first prefab. The
 * second value picks the sprite variant. Items beyond the number of placeholders are skipped.
 */
#pragma warning disable 219

using UnityEngine;

using Rpg.Battle;
using Simulation;
using Rpg.Battle.Effector;
using Rpg.Battle.Data;
using DRAROTEC;

namespace Rpg.Battle
{
public static class DropItemUtils
{
    public static void PlaceDropItems(Transform[] placeHolders)
    {
        var prefabIconChip1 = BattleResources.GetPrefab(BattleResources.UIModelPath("ItemIconChip1"));
        var prefabIconChip2 = BattleResources.GetPrefab(BattleResources.UIModelPath("ItemIconChip2"));

        int ai = 0;
        foreach (Tuple<int, int> itemData in BattleContext.Instance) {
            // Stops once every placeholder has a chip.
            if (ai >= placeHolders.Length)
                break;
            {
                // Integer division keeps the leading part of the id. For example, 30000012 /
                // 10000000 = 3.
                var itemType = itemData.Value1 / 10000000;
                switch (itemType) {
                case 3:
                    // Variant choice from Value2: 0 or less gives _1, 1 gives _2, and 2 or more
                    // gives _3.
                    PlaceItemSpriteChip(prefabIconChip2, placeHolders[ai], itemData.Value2 < 1 ? "spr_orb_1" : itemData.Value2 < 2 ? "spr_orb_2" : "spr_orb_3");
                    break;
                case 4:
                case 5:
                    PlaceItemSpriteChip(prefabIconChip2, placeHolders[ai], itemData.Value2 < 1 ? "spr_soul_1" : itemData.Value2 < 2 ? "spr_soul_2" : "spr_soul_3");
                    break;
                case 6:
                    PlaceItemSpriteChip(prefabIconChip2, placeHolders[ai], itemData.Value2 < 1 ? "spr_recipe_1" : itemData.Value2 < 2 ? "spr_recipe_2" : "spr_recipe_3");
                    break;
                case 8:
                    PlaceItemSpriteChip(prefabIconChip2, placeHolders[ai], itemData.Value2 < 1 ? "spr_egg_1" : itemData.Value2 < 2 ? "spr_egg_2" : "spr_egg_3");
                    break;
                default:
                    // Types 101–109 and 111–129 use gear sprites. Type 110 and any other unlisted
                    // type fall through to a texture chip.
                    if ((itemType >= 101 && itemType <= 109) || (itemType >= 111 && itemType <= 129)) {
                        PlaceItemSpriteChip(prefabIconChip2, placeHolders[ai], itemData.Value2 < 1 ? "spr_gear_1" : itemData.Value2 < 2 ? "spr_gear_2" : "spr_gear_3");
                    }
                    else {
                        // The texture filename is built from the full item id, for example
                        // item_30000012.png.
                        PlaceItemTextureChip(prefabIconChip1, placeHolders[ai], itemData.Value1);
                    }
                    break;
                }
                // Every item places exactly one chip, so ai also counts the placeholders used.
                ai++;
            }
        }
    }

    private static void PlaceItemSpriteChip(GameObject prefab, Transform parent, string spriteName)
    {
        // If instantiation or the component lookup fails, the chip is left unconfigured and no
        // error is raised.
        var gmItemChip = prefab.InstantiateAsChild(parent);
        if (gmItemChip != null) {
            var spriteComp = gmItemChip.GetComponent<UISprite>();
            if (spriteComp != null) {
                spriteComp.spriteName = spriteName;
            }
        }
    }

    private static void PlaceItemTextureChip(GameObject prefab, Transform parent, int itemId)
    {
        var gmItemChip = prefab.InstantiateAsChild(parent);
        if (gmItemChip != null) {
            var loaderComp = gmItemChip.GetComponent<SimUITextureLoader>();
            if (loaderComp != null) {
                loaderComp.filename = BattleResources.ItemIconPath(string.Format("item_{0}.png", itemId));
            }
        }
    }
}
} // SEND
