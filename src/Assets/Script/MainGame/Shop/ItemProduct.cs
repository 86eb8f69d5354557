/*
 * A shop product tile that is dragged onto a production machine to start making that product.
 * OnEnable resets the tile and allows dragging only once the player's level reaches the product's
 * unlock level. Pressing moves the tile under the canvas and shows an ingredient detail panel, and
 * releasing moves it back. While dragging, a 2D point query under the mouse tints the target
 * Production and enables ItemProduction colliders. DropProduct then starts the product on that
 * target and switches the colliders off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
public class ItemProduct : DragUI, IPointerDownHandler, IPointerUpHandler
{
    public GameObject canvas;
    public ItemShop itemshop;
    public GameObject background;
    public GameObject grid;
    public Text levlUnlock;
    public GameObject[] grid_item_material;
    public Text tx_name;
    private GameObject parent;
    private bool IsDrag;
    private bool IsDragUi;
    private PRODUCT product;
    private Production _production;
    private List<ItemProduction> ls_collider = new List<ItemProduction>();

    private void Awake()
    {
        // The original parent is saved so that Hideitem can return the tile after ShowItem has
        // reparented it to the canvas.
        parent = transform.parent.gameObject;
    }
    private void OnEnable()
    {
        transform.localScale = new Vector3(1, 1, 1);
        GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        product = DataManager.Instance.GetProductByID(itemshop.ID);
        if(product == null)
        {
            return;
        }
        levlUnlock.text = DataManager.Instance.GetContent(1) + " " + product.Lv_UnLock.ToString();
        IsDragUi = false;
        // For example, at player Level 5 with Lv_UnLock 7, the grid hides, the "unlock" text shows
        // at font size 25, and drag handling is off.
        if (product.Lv_UnLock <= GameManager.Instance.Level)
        {
            IsDrag = true;
            grid.SetActive(true);
            levlUnlock.gameObject.SetActive(false);
        }
        else
        {
            grid.SetActive(false);
            levlUnlock.gameObject.SetActive(true);
            levlUnlock.fontSize = 25;
            IsDrag = false;
        }
        if (rt != null)
        {
            rt.anchoredPosition = Vector3.zero;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        ShowItem();
        base.OnPointerDown(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Hideitem();
        base.OnPointerUp(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
    }


    public override void OnDrag(PointerEventData data)
    {
        // The machine lookup runs only for unlocked products, but the base drag still runs either
        // way.
        if (IsDrag)
        {
            CheckProduction();
            ChangedPositionDetail();
        }
        base.OnDrag(data);
    }
    public override void OnEndDrag(PointerEventData eventData)
    {
        if (IsDrag)
        {
            DropProduct();
        }
        base.OnEndDrag(eventData);
    }
    void DropProduct()
    {
        // _production is non-null only if the pointer was last over the shop's current machine. It
        // is untinted and starts the product with itemshop.ID.
        if (_production != null)
        {
            _production.ChangedColor(Color.white);
            _production.BeginProduct(itemshop.ID);
        }
        // The list can hold the same item several times, because each drag event adds every hit
        // again.
        foreach (ItemProduction item in ls_collider)
        {
            item.SetCollider(false);
        }
        ls_collider.Clear();
    }
    void ShowItem()
    {
        transform.parent = canvas.transform;
        // This runs before background is activated, because ChangedPositionDetail returns early
        // while the background is active.
        ChangedPositionDetail();

        background.SetActive(true);
        List<INTEGREDIENT> lsIntegredient = DataManager.Instance.GetIntegredient(itemshop.ID);
        // There are four fixed material slots. For example, two ingredients show slots 0 and 1 as
        // "current/needed" and hide slots 2 and 3, and any ingredients past the fourth are not
        // shown.
        for (int i = 0; i < 4; i++)
        {
            if (i < lsIntegredient.Count)
            {
                grid_item_material[i].SetActive(true);
                CENTERSTORAGE storageItem = DataManager.Instance.GetCenterstorage(itemshop.ID);
                CENTERSTORAGE centerstorage = DataManager.Instance.GetCenterstorage(lsIntegredient[i].IDP);
                grid_item_material[i].GetComponent<Image>().sprite = Configuration.Instance.GetIconProduct(lsIntegredient[i].IDP);
                grid_item_material[i].GetComponentInChildren<Text>().text = centerstorage.Current + "/" + lsIntegredient[i].Number;
                // The name is set inside the loop, so with no ingredients tx_name keeps its
                // previous text.
                tx_name.text = storageItem.Name;
            }
            else
            {
                grid_item_material[i].SetActive(false);
            }
        }
    }
    void Hideitem()
    {
        transform.parent = parent.transform;
        background.SetActive(false);
    }
    void CheckProduction()
    {
        // A zero direction makes this a point query, returning every 2D collider under the mouse's
        // world position.
        RaycastHit2D[] arrRaycastHit = Physics2D.RaycastAll(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
        for (int i = 0; i < arrRaycastHit.Length; i++)
        {
            if (arrRaycastHit[i].collider != null)
            {
                // A "BoxUI" hit selects the shop's current machine no matter which object was hit,
                // and stops the scan.
                if (arrRaycastHit[i].collider.tag == "BoxUI")
                {
                    _production = ShopProduct.Instance.production;
                    _production.ChangedColor(_production.colorDrag);
                    return;
                }
                ItemProduction itemproduction = arrRaycastHit[i].collider.GetComponent<ItemProduction>();
                if (itemproduction != null)
                {
                    ls_collider.Add(itemproduction);
                    itemproduction.SetCollider(true);
                }
                Production production = arrRaycastHit[i].collider.GetComponent<Production>();
                // Only the machine the product panel was opened for counts as a drop target.
                if(production != null && production == ShopProduct.Instance.production)
                {
                    _production = production;
                    _production.ChangedColor(_production.colorDrag);
                    return;
                }
            }
        }
        // When nothing matched, the previous target is untinted and cleared, so a drop there
        // starts nothing.
        if (_production != null)
        {
            _production.ChangedColor(Color.white);
            _production = null;
        }
    }
    void ChangedPositionDetail()
    {
        if (background.activeSelf)
        {
            return;
        }
        Vector2 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
        // The offset scales with zoom, for example orthographicSize 10 with MinZoom 5 gives max 2.
        float max = ((Camera.main.orthographicSize / CameraController.Instance.MinZoom));
        float x = 0;
        float y = 0;
        // The left 30% of the viewport pushes the panel right (x = 1), and the right 30% pushes it
        // left (x = -1).
        if (pos.x < 0.3f)
        {
            x = 1;
        }
        else if (pos.x > 0.7f)
        {
            x = -1;
        }
        else
        {
            x = 0;
        }

        // Below 70% height, the panel moves up only when centred horizontally. Near the top it
        // never moves up, and a centred tile shifts left instead.
        if (pos.y < 0.7f)
        {
           
            y = 1;
            if (x != 0)
            {
                y = 0;
            }
        }
        else
        {
            y = 0;
            if (x == 0)
            {
                x = -1;
            }
        }
        // y is 0 or 1, so y*max*y equals max*y. For example, with the pointer at mid-screen and
        // max 2, the offset from the tile is (1, 3).
        background.transform.position = new Vector2(max * x + 1 + transform.position.x, y * max *y+ 1 + transform.position.y);
    }
}
