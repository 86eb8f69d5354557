/*
 * Plays pooled effects: each call activates the first inactive object in the matching list and
 * initializes it through its PoolItem. If every object is active, the effect is silently skipped.
 * Harvest also chains the star effect, shows the storage panel with either the barn or the silo
 * child, and hides the panel two seconds after the latest harvest.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

public class PoolManager : GenericSingletonClass<PoolManager>
{
    public GameObject storage;
    public GameObject storagesilo;
    public GameObject storagebarn;
    public Transform storageExp;
    public Transform storageGold;

    public List<GameObject> effectbuilding;
    public List<GameObject> g_effect_seed;
    public List<GameObject> g_effect_harvest;
    public List<GameObject> g_effect_start;
    public List<GameObject> g_effect_gold;

    public void EffectSeed(string ID, Vector3 position, int number)
    {
        // Where plus FirstOrDefault picks the earliest inactive entry in list order; an empty or
        // fully active list gives null.
        GameObject effect = g_effect_seed.Where(x => x.activeSelf == false).FirstOrDefault();
        if (effect == null) return;
        effect.SetActive(true);
        effect.GetComponent<PoolItem>().InitSeed(ID, position, number);
    }
    public void EffectHarvest(string ID, Vector3 position, int number, int exp, bool isBarn)
    {
        GameObject effect = g_effect_harvest.Where(x => x.activeSelf == false).FirstOrDefault();       
        // An exhausted harvest pool returns here, so neither the star effect nor the storage panel
        // appears.
        if (effect == null) return;
        effect.SetActive(true);
        effect.GetComponent<PoolItem>().InitHarvest(ID, position, number, storage.transform);
        EffectStart(position, exp);

        if (!storage.activeSelf)
        {
            storage.SetActive(true);
        }
        if (isBarn)
        {
            storagebarn.SetActive(true);
            storagesilo.SetActive(false);
        }
        else
        {
            storagebarn.SetActive(false);
            storagesilo.SetActive(true);
        }
        // Cancels every pending Invoke on this component, restarting the two-second timer so
        // repeated harvests keep the storage visible.
        CancelInvoke();
        Invoke("DisStorage", 2f);
    }

    public void EffectStart(Vector3 pos, int exp)
    {
        GameObject effect = g_effect_start.Where(x => x.activeSelf == false).FirstOrDefault();       
        if (effect == null) return;
        effect.SetActive(true);
        effect.GetComponent<PoolItem>().InitStar(pos, exp, storageExp.position);
    }
    public void EffecGold(Vector3 pos, int gold)
    {
        GameObject effect = g_effect_gold.Where(x => x.activeSelf == false).FirstOrDefault();
        if (effect == null) return;
        effect.SetActive(true);
        effect.GetComponent<PoolItem>().InitGold(pos, gold, storageGold.position);
    }
    public void EffectBuilding(Vector3 position)
    {
        GameObject effect = effectbuilding.Where(x => x.activeSelf == false).FirstOrDefault();
        if (effect == null) return;
        effect.SetActive(true);
        effect.GetComponent<PoolItem>().EffectBuilding(position);
    }
    void DisStorage()
    {
        storage.SetActive(false);
    }
}
