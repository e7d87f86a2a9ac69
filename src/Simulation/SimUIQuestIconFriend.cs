/*
 * Rotates a name label through the friends added to one quest icon, changing every two seconds.
 * AddFriend appends to the list, sets the label for the first friend and enables one extra sprite
 * per friend beyond the first. Update advances the shown index from accumulated frame time and
 * does nothing while the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
    public class SimUIQuestIconFriend : MonoBehaviour
    {
        private const float INTERVAL = 2f;

        private int index_;
        private float counter_;

        private List<SimJsonWorldFriendData> friends_ = new List<SimJsonWorldFriendData>();

        [SerializeField] private UILabel _labelName;
        [SerializeField]
        private UISprite[] _sprFriends;
        public SimUIButton button
        {
            get { return _button; }
        }
        [SerializeField]
        private SimUIButton _button;

        public void AddFriend(SimJsonWorldFriendData friendData)
        {
            friends_.Add(friendData);

            if (friends_.Count == 1)
            {
                _labelName.text = friendData.name;
            }

            for (int i = 0; i < _sprFriends.Length; i++)
            {
                // Sprite i needs at least i + 2 friends; with three friends, sprites 0 and 1 are
                // on and sprite 2 is off.
                _sprFriends[i].enabled = (friends_.Count >= i + 2);
            }
        }

        public void Update()
        {
            if (friends_.Count <= 0)
            {
                return;
            }

            bool flagChange = false;

            counter_ += Time.deltaTime;

            // A loop rather than a single check so a long frame skips several names; with 4.5
            // seconds accumulated the index moves two places and 0.5 remains.
            while(counter_ >= INTERVAL)
            {
                flagChange = true;
                counter_ -= INTERVAL;
                index_ = (index_ + 1) % friends_.Count;
            }

            if (flagChange)
            {
                _labelName.text = friends_[index_].name;
            }
        }
    }
}
