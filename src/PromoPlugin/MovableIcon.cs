/*
 * Specializes the scrolling strip for promo icons. It stretches the template along the scroll axis
 * and keeps a list of PromoButtons parallel to the moved items. Whenever an item is placed or
 * wrapped, it raises OnItemRepositioned with that button and the button count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;

namespace PromoPlugin
{
    public class MovableIcon : MovableObject
    {
        List<PromoButton> icons = new List<PromoButton>();
        public ItemRepositionedEvent OnItemRepositioned;
        [System.Serializable]
        public class ItemRepositionedEvent : UnityEvent<PromoButton, int> { };

        protected override void Start()
        {
            FixIconSize();
            base.Start();
            CacheItems();
        }

        void FixIconSize()
        {
            obj.GetComponent<Image>().preserveAspect = true;
            if (direction == Directions.Vertical)
            {
                // Vertical example: a 400-high mask and a 100-wide icon give a minimum height of
                // 500.
                float height_fix = mask.rect.height + obj.rect.width;
                if (obj.rect.height< height_fix)
                    obj.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height_fix);
            }
            else
            {
                float width_fix = mask.rect.width   + obj.rect.height;
                if (obj.rect.width < width_fix)
                    obj.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width_fix);
            }
        }

        void CacheItems()
        {
            // Starting at icons.Count adds only the items not yet cached, so icons[i] stays the
            // button of items_to_move[i].
            for(int i = icons.Count;i< items_to_move.Count;i++)
                icons.Add(items_to_move[i].GetComponentInChildren<PromoButton>());
        }

        protected override void ItemRepositioned(int index)
        {
            // base.Start calls this before Start's own CacheItems runs, so caching here makes sure
            // the new clone's button exists when icons[index] is read.
            CacheItems();
            if(OnItemRepositioned !=null)
                OnItemRepositioned.Invoke(icons[index], icons.Count);
        }
    }
}
