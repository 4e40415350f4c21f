using System;
using System.Collections.Generic;
using Billing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the panels that sell a product in the store. A panel registers its Action under its
/// product id in Actions, and the store's answer to Buy is handed to it there.
/// </summary>
public class PurchaseHelper : PreferenceHelper
{
    /// <summary>
    /// The handlers of the panels, by product id; the last panel registered for an id gets its
    /// answers.
    /// </summary>
    public static Dictionary<string, Action<bool, string>> Actions;

    [SerializeField]
    private PurchasesName _profuctName;

    [SerializeField]
    private bool _isConsumable;

    [SerializeField]
    private Text _priceText;

    public PurchasesName ProfuctName
    {
        get { return _profuctName; }
    }

    /// <summary>
    /// A consumable (cartridges, experience) can be bought again; any other product is owned once
    /// bought.
    /// </summary>
    public bool IsConsumable
    {
        get { return _isConsumable; }
    }

    public Text PriceText
    {
        get { return _priceText; }
    }

    /// <summary>
    /// Called with the store's answer (bought or not) and the product id.
    /// </summary>
    public Action<bool, string> Action { get; set; }

    protected virtual void Awake()
    {
    }

    public virtual void Reload()
    {
    }

    /// <summary>
    /// Shows the store's price of the product.
    /// </summary>
    public void UpdatePrice()
    {
        if (PriceText != null)
        {
            PriceText.text = BillingService.GetPrice(ProfuctName.ToString());
        }
    }

    /// <summary>
    /// Asks the store to buy the product; its answer goes to the handler registered under the id.
    /// </summary>
    public void Buy(string productId)
    {
        BillingService.Purchase(productId, (ok, id) =>
        {
            Action<bool, string> action;
            if (Actions != null && Actions.TryGetValue(id, out action))
            {
                action(ok, id);
            }
        });
    }

    /// <summary>
    /// True when the store holds a purchase of the product.
    /// </summary>
    public bool GetPurschesAndUpdateInStore(string productId)
    {
        return BillingService.IsOwned(productId);
    }
}
