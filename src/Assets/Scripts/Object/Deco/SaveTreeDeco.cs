/*
 * Each press of Space hands this game object to DataManager.SaveTreeDeco.
 */
using UnityEngine;

public class SaveTreeDeco : MonoBehaviour
{
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GenericSingletonClass<DataManager>.Instance.SaveTreeDeco(this.gameObject);
        }
    }
}
