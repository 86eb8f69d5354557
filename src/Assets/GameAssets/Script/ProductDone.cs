/*
 * Shows a product's sprite, looked up by its ST index, and periodically plays a short
 * punch-and-shake animation.
 */
using DG.Tweening;
using UnityEngine;

public class ProductDone : MonoBehaviour
{
    private void Start()
    {
        // The int Range excludes its max, so the interval is 3, 4 or 5 seconds, fixed once.
        InvokeRepeating("OnTween",0,Random.Range(3, 6));
    }
    public void Init(string IDproduct)
    {
        PRODUCT product = GenericSingletonClass<DataManager>.Instance.GetProductByID(IDproduct);
        GetComponent<SpriteRenderer>().sprite = GenericSingletonClass<Configuration>.Instance.sprite_product[product.ST];
    }
    void OnTween()
    {
        transform.DOPunchPosition(new Vector3(0, .1f, 0), 1, 1, 0);
        transform.DOShakeScale(1, new Vector3(.1f, 0.1f, 0.1f), 1, 1);
        transform.DOShakeRotation(1, new Vector3(0.1f, .1f, 10f), 1, 1);

    }
}
