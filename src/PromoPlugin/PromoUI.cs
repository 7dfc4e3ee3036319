using UnityEngine;
using System.Collections.Generic;

namespace PromoPlugin
{
    /// <summary>
    /// Receives the packages from PromoModule, those already loaded too, and keeps them in an order
    /// drawn by their weights.
    /// </summary>
    public class PromoUI : MonoBehaviour
    {
        protected List<PackageData> items = new List<PackageData>();
        /// <summary>
        /// Indices into items, each once, drawn by WeightedRandom over app_weight.
        /// </summary>
        protected int[] items_order = new int[0];

        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
            PromoModule.OnPackageLoaded += OnPackageReceived;
            foreach (PackageData data in PromoModule.GetPackages())
                if (!items.Contains(data))
                    OnPackageReceived(data);
        }

        protected virtual void OnDisable()
        {
            PromoModule.OnPackageLoaded -= OnPackageReceived;
        }

        protected virtual void OnPackageReceived(PackageData data)
        {
            items.Add(data);
            List<int> left = new List<int>();
            for (int i = 0; i < items.Count; i++)
                left.Add(i);
            items_order = new int[items.Count];
            for (int i = 0; i < items_order.Length; i++)
            {
                float[] weights = new float[left.Count];
                for (int j = 0; j < left.Count; j++)
                    weights[j] = items[left[j]].app_weight;
                int pick = WeightedRandom.RandomW(weights);
                items_order[i] = left[pick];
                left.RemoveAt(pick);
            }
        }

        /// <summary>
        /// Shows on each PromoButton under it that holds an item the item now at that place in the order.
        /// </summary>
        protected virtual void RefreshUI()
        {
            foreach (PromoButton button in GetComponentsInChildren<PromoButton>())
                if (button.GetIndex() >= 0)
                    button.Init(items[items_order[button.GetIndex()]], button.GetIndex());
        }
    }
}
