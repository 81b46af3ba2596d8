/*
 * Picks one prefab from a weighted list when play starts, spawns it at this spot under the same
 * parent, then destroys itself. In edit mode it instead clamps negative weights to zero every
 * frame and refreshes each entry's shown percentage.
 */
using UnityEngine;

using System.Collections.Generic;

[ExecuteInEditMode]
public class IslandItemRandomizer : MonoBehaviour
{
    [System.Serializable]
    public class cItem
    {
        public GameObject m_Item;
        /// <summary>
        /// Relative weight; only its ratio to the sum of all weights matters.
        /// </summary>
        public int m_Chance = 1;
        [ShowOnly]
        public float m_PercentChance;
    }

    public List<cItem> m_Items;

    private int m_Total;

#region Private Methods

    private void Start()
    {
        if (Application.isPlaying && m_Items != null && m_Items.Count > 0)
        {
            foreach (cItem item in m_Items)
            {
                m_Total += item.m_Chance;
            }

            cItem winner = this.GetRandomItem();

            if (winner != null && winner.m_Item != null)
            {
                var clone = Instantiate(winner.m_Item, transform.position, transform.rotation) as GameObject;
                clone.transform.parent = transform.parent;
            }

            //Destroy ourselves
            Destroy(gameObject);
        }
    }

    private void Update()
    {
        if (!Application.isPlaying)
        {
            if (m_Items != null)
            {
                int total = 0;
                foreach (var item in m_Items)
                {
                    if (item.m_Chance < 0)
                    {
                        item.m_Chance = 0;
                    }

                    total += item.m_Chance;
                }

                foreach (var item in m_Items)
                {
                    // For example, weights 1 and 3 give a total of 4, so 25% and 75%.
                    item.m_PercentChance = (float)item.m_Chance / (float)total * 100.0f;
                }
            }
        }
        else
        {

        }
    }

    private cItem GetRandomItem()
    {
        int randomNumber = Random.Range(0, m_Total);

        int current = 0;
        foreach (var item in m_Items)
        {
            // Walks cumulative ranges. With weights 1 and 3, a roll of 0 picks the first entry and
            // a roll of 1 to 3 picks the second; zero-weight entries own no range and are never
            // chosen.
            if (randomNumber < (current + item.m_Chance))
            {
                return item;
            }

            current += item.m_Chance;
        }

        return null;
    }

#endregion
}
