/*
 * Turns a button into a purchase slot: Init sets its sprite, package id and callback, and each
 * click passes the package id to that callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemIAP : MonoBehaviour
{
    string package;
    Image image;
    Button bt_click;
    private Action<string> callback;

    void Awake()
    {
        // The Button and Image come from this same GameObject, and the listener is added once
        // here, so calling Init again adds no more listeners.
        bt_click = GetComponent<Button>();
        image = GetComponent<Image>();
        bt_click.onClick.AddListener(ConfirmPurchase);
    }

    public void Init(Sprite _sprite, string _package, Action<string> _callback)
    {
        callback = _callback;
        package = _package;
        image.sprite = _sprite;
    }

    void ConfirmPurchase()
    {
        callback(package);
    }
}
