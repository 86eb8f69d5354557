/*
 * Sets the attached Text at Start to the data manager's content string for ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadText : MonoBehaviour
{
    public int ID;
    Text tx_t;

    void Awake()
    {
        // Fetched in Awake so Start can use it.
        tx_t = GetComponent<Text>();
    }

    private void Start()
    {
        tx_t.text = DataManager.Instance.GetContent(ID);
    }

}
