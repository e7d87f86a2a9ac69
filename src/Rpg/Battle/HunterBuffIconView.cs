/*
 * Wraps one sprite and one label for a buff icon. SetIcon swaps the sprite name and caption text,
 * and Width and Height report the sprite's current size.
 */
using UnityEngine;
namespace Rpg.Battle
{
    public class HunterBuffIconView : MonoBehaviour
    {
        public int Width
        {
            get { return dispIcon.width; }
        }

        public int Height
        {
            get { return dispIcon.height; }
        }

        [SerializeField]
        private UISprite dispIcon = null;

        [SerializeField]
        private UILabel dispLabel = null;


        public void SetIcon(string iconName, string label)
        {
            dispIcon.spriteName = iconName;
            dispLabel.text = label;
        }
    }
}
