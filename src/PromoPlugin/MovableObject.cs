/*
 * Scrolls a row or column of copies of one RectTransform through a mask so the strip appears
 * endless. Start pins the template to the mask's right or top edge, then clones it leftward or
 * downward until the mask is covered. Each Update moves every item by the current speed. An item
 * that has fully left the mask on the leading side jumps back by the length of the whole strip.
 * Placements and jumps call ItemRepositioned, which subclasses override to refresh content.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PromoPlugin
{
    public class MovableObject : MonoBehaviour , IMovable
    {
        public enum Directions { Horizontal, Vertical }
        /// <summary>
        /// Indices into the array filled by GetWorldCorners, which lists the corners as
        /// bottom-left, top-left, top-right, bottom-right.
        /// </summary>
        const int bottom_left_corner = 0;
        const int top_left_corner = 1;
        const int top_right_corner = 2;
        const int bottom_right_corner = 3;

        public Directions direction;
        public RectTransform obj;
        public RectTransform mask;
        /// <summary>
        /// Holds the template at index 0, followed by its clones in spawn order; it is null until
        /// Start, and Move checks for that.
        /// </summary>
        protected List<RectTransform> items_to_move;

        [SerializeField]
        float speed = 0;
        /// <summary>
        /// Multiplies speed every frame in Update; speed itself comes from outside through
        /// SetSpeed.
        /// </summary>
        [SerializeField]
        float acceleration = 1;
        
        protected virtual void Start()
        {
            SetObjInitialPosition();
            items_to_move = new List<RectTransform>() { obj };
            // Index 0 is announced before any clone exists, so subclasses see the template first.
            ItemRepositioned(0);
            FillInMissingObjects();
        }

        void FillInMissingObjects()
        {
            //get out
            Vector3[] corners = new Vector3[4];
            obj.GetWorldCorners(corners);
            //get in
            Vector3[] frame_corners = new Vector3[4];
            mask.GetWorldCorners(frame_corners);
            //fill
            float mask_dist = 0;
            Vector2 spawns_dist;
            if (direction == Directions.Horizontal)
            {
                // In horizontal mode clones go to the left of the template, and in vertical mode
                // below it, one world width or height apart.
                spawns_dist = Vector2.left * GetWidth(obj);
                mask_dist = GetWidth(mask);
            }
            else
            {
                spawns_dist = Vector2.down * GetHeight(obj);
                mask_dist = GetHeight(mask);
            }
            SpawnClones(mask_dist, spawns_dist);
        }

        void SetObjInitialPosition()
        {
            Vector2 obj_pos = obj.position;
            if (direction == Directions.Horizontal)
                obj_pos.x = GetObjRightPos();
            else obj_pos.y = GetObjTopPos();
            obj.position = obj_pos;
        }

        int GetNecessaryItems(float dist, float dimention)
        {
            // Example: a 500-wide mask and 100-wide items give ceil(450 / 100) = 5 clones, so six
            // items with the template and 600 units of strip. At least one clone is made even when
            // the mask is narrower than half an item.
            return Mathf.Clamp(Mathf.CeilToInt((dist - dimention * 0.5f) / dimention), 1, int.MaxValue);
        }

        int SpawnClones(float dist, Vector2 dimention)
        {
           return SpawnClones(GetNecessaryItems(dist, dimention.magnitude), dimention);
        }

        int SpawnClones(int count, Vector2 dimention)
        {
            for(int i = 0;i<count;i++)
            {
                // Each clone is offset from the template, not from the previous clone, by (i + 1)
                // steps.
                Vector3 offset = obj.position;
                offset.x += dimention.x * (i + 1);
                offset.y += dimention.y * (i + 1);
                AddObjClone(offset);
            }
            return count;
        }

        void AddObjClone(Vector3 a_pos)
        {
            GameObject cur_obj = Instantiate(obj.gameObject);
            cur_obj.transform.SetParent(obj.transform.parent);
            cur_obj.transform.localScale = obj.transform.localScale;
            cur_obj.transform.rotation = obj.transform.rotation;
            cur_obj.transform.position = a_pos;
            RectTransform cur_rect = cur_obj.GetComponent<RectTransform>();
            cur_rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, obj.rect.width);
            cur_rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, obj.rect.height);
            items_to_move.Add(cur_rect);
            // Each clone is announced at its new index as soon as it joins the list, before the
            // next clone is spawned.
            ItemRepositioned(items_to_move.Count - 1);
        }

        protected virtual void Update()
        {
            Move(speed * acceleration);
        }

        public void SetSpeed(float speed)
        {
            this.speed = speed;
        }

        void Move(float speed)
        {
            // With zero speed, or before Start has built the list, all items stay still.
            if (speed != 0 && items_to_move != null)
            {
                // The offset is in anchoredPosition units and applied once per frame; positive
                // speed moves items right or up.
                Vector2 offset = (direction == Directions.Horizontal ? Vector2.right : Vector2.up) * speed;
                Vector3[] frame_corners = new Vector3[4];
                mask.GetWorldCorners(frame_corners);
                for (int i = 0; i < items_to_move.Count; i++)
                {
                    Vector2 cur_pos = items_to_move[i].anchoredPosition + offset;
                    items_to_move[i].anchoredPosition = cur_pos;
                    // The mask corners are fetched once per frame, before the loop, and shared by
                    // every bounds check.
                    CheckBounds(i, frame_corners, offset);
                }
            }
        }

        protected virtual void ItemRepositioned(int index) { }

        void CheckBounds(int i, Vector3[] frame_corners, Vector2 offset)
        {
            if (mask != null)
            {
                Vector3[] obj_corners = new Vector3[4];
                items_to_move[i].GetWorldCorners(obj_corners);
                bool should_be_corrected = false;
                
                // Only the edge ahead of the motion is tested; when moving right, an item counts
                // as out once its left edge passes the mask's right edge.
                if (offset.x != 0)
                {
                    if(offset.x > 0)
                        should_be_corrected |= IsOutRight(obj_corners, frame_corners);
                    else should_be_corrected |= IsOutLeft(obj_corners, frame_corners);
                }
                if (offset.y != 0)
                {
                    if (offset.y > 0)
                        should_be_corrected |= IsOutTop(obj_corners, frame_corners);
                    else should_be_corrected |= IsOutBottom(obj_corners, frame_corners);
                }
                if (should_be_corrected)
                {
                    Vector2 add_offset = offset.normalized * -1;
                    // The jump is the strip's full length, against the motion. Example: with six
                    // 100-wide items moving right, an item leaving on the right moves 600 world
                    // units left, landing one width beyond the leftmost item.
                    add_offset = GetDistBetweenItems(add_offset) * items_to_move.Count;
                    Vector3 cur_offset = items_to_move[i].position;
                    cur_offset.x += add_offset.x;
                    cur_offset.y += add_offset.y;
                    items_to_move[i].position = cur_offset;
                    ItemRepositioned(i);
                }
            }
        }

        /// <summary>
        /// Scales a unit direction by the template's world width and height, so (-1, 0) becomes
        /// (-width, 0).
        /// </summary>
        Vector2 GetDistBetweenItems(Vector2 dir)
        {
            dir.y *= GetHeight(obj);
            dir.x *= GetWidth(obj);
            return dir;
        }

        float GetObjLeftPos()
        {
            return GetLeftPos(mask) + GetDistToLeft(obj);
        }

        /// <summary>
        /// World x at which the template's pivot must sit for its right edge to meet the mask's
        /// right edge.
        /// </summary>
        float GetObjRightPos()
        {
            return GetRightPos(mask) - GetDistToRight(obj);
        }

        float GetObjBottomPos()
        {
            return GetBottomPos(mask) + GetDistToBottom(obj);
        }

        float GetObjTopPos()
        {
            return GetTopPos(mask) - GetDistToTop(obj);
        }

        float GetDistToLeft(RectTransform rt)
        {
            return GetWidth(rt) * rt.pivot.x;
        }

        float GetDistToRight(RectTransform rt)
        {
            float width = GetWidth(rt);
            // Example: a width of 100 with pivot x 0.25 gives 75, the span from the pivot to the
            // right edge.
            return width - width * rt.pivot.x;
        }

        float GetDistToBottom(RectTransform rt)
        {
            return GetHeight(rt) * rt.pivot.y;
        }

        float GetDistToTop(RectTransform rt)
        {
            float height = GetHeight(rt);
            return height - height * rt.pivot.y;
        }

        float GetLeftPos(RectTransform rt)
        {
            return rt.position.x - GetDistToLeft(rt);
        }

        float GetRightPos(RectTransform rt)
        {
            return rt.position.x + GetDistToRight(rt);
        }

        float GetBottomPos(RectTransform rt)
        {
            return rt.position.y - GetDistToBottom(rt);
        }

        float GetTopPos(RectTransform rt)
        {
            return rt.position.y + GetDistToTop(rt);
        }

        float GetWidth(RectTransform rt)
        {
            // World size is the rect size times lossyScale, so scaling from parents is included.
            return rt.rect.width * rt.lossyScale.x;
        }

        float GetHeight(RectTransform rt)
        {
            return rt.rect.height * rt.lossyScale.y;
        }

        bool IsOutBottom(Vector3[] obj, Vector3[] mask)
        {
            return mask[bottom_left_corner].y > obj[top_left_corner].y;
        }

        bool IsOutTop(Vector3[] obj, Vector3[] mask)
        {
            return mask[top_left_corner].y < obj[bottom_left_corner].y;
        }

        bool IsOutRight(Vector3[] obj, Vector3[] mask)
        {
            // True when the item's left edge lies beyond the mask's right edge, meaning the item
            // is entirely outside.
            return mask[top_right_corner].x < obj[top_left_corner].x;
        }

        bool IsOutLeft(Vector3[] obj, Vector3[] mask)
        {
            return mask[top_left_corner].x > obj[top_right_corner].x;
        }
    }
}
