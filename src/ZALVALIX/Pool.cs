using System.Collections.Generic;
using UnityEngine;

namespace ZALVALIX
{
    public enum PoolList
    {
        CFXM2_PickupHeart,
        Bullet,
        CFXM2_BloodHeavy,
        CFX2_EnemyDeathGhost,
        Heart,
        Coin,
        Bullet_Item,
        Enemy,
        CFXM2_PickupStar
    }

    /// <summary>
    /// Scene object holding one prefab per PoolList key, named after the key; disabled instances
    /// are reused.
    /// </summary>
    public class Pool : Singleton<Pool>
    {
        public List<GameObject> prefabs;

        private readonly Dictionary<PoolList, List<GameObject>> instances = new Dictionary<PoolList, List<GameObject>>();

        public static T GetPool<T>(PoolList key, bool active = true)
        {
            if (!instance.instances.TryGetValue(key, out var list))
            {
                list = new List<GameObject>();
                instance.instances[key] = list;
            }
            var item = list.Find(o => !o.activeSelf);
            if (item == null)
            {
                item = Instantiate(instance.prefabs.Find(p => p.name == key.ToString()));
                list.Add(item);
            }
            item.SetActive(active);
            return item.GetComponent<T>();
        }

        public static void DisableAll()
        {
            foreach (var list in instance.instances.Values)
                list.ForEach(o => o.SetActive(false));
        }
    }
}
