using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//------------------------------------------------------------------------------
// <summary>
//        Управляет окнами диалогов с покупками. Запускает соответствующие им действия
//        настраивает вид кнопок в зависимости от их свойств
// </summary>
//------------------------------------------------------------------------------
public class PurchaseWeaponPanel : PurchaseHelper
{
    // цвет кнопки
    Color _buttonColor;

    /// <summary>
    /// Группа оружия
    /// </summary>
    [SerializeField]
    private RiflesEnum _rifle;

    public RiflesEnum Rifle
    {
        get { return _rifle; }
        set { _rifle = value; }
    }

    /// <summary>
    /// Группа биноклей
    /// </summary>
    [SerializeField]
    private BinocularisEnum _binoculars;

    public BinocularisEnum Binoculars
    {
        get { return _binoculars; }
        set { _binoculars = value; }
    }
    /// <summary>
    /// Группа метеостаций
    /// </summary>
    [SerializeField]
    private MeteoEnum _meteo;

    public MeteoEnum Meteo
    {
        get { return _meteo; }
        set { _meteo = value; }
    }

    /// <summary>
    /// хранит время до отображения диалога покупки
    /// </summary>
    private float _searchButton;

    /// <summary>
    /// хранит время нажатия кнопки счастливого окна после покупки
    /// </summary>
    private float _happendButton;

    private static PurchaseWeaponPanel _currentPanel;

    /// <summary>
    /// хранит время закрытия окна после открытия
    /// </summary>
    private float _closeOnWindow;

    /// <summary>
    /// Замок оружия, патрона, метеостанции или бинокля
    /// </summary>
    private Image _lock;

    /// <summary>
    /// Название кнопки
    /// </summary>
    private Text _buttonTextMesh;

    /// <summary>
    /// Кнопка 
    /// </summary>
    private Image _childRendererButton;
    
    /// <summary>
    /// Панель пуласта если Rifle, Binoculars и Meteo не заполнены то это панель патрона
    /// </summary>
    private Image _childRendererBackgound;

    //---------------------------------------------------------------------------

    //------------------------------------------------------------------------------
    //        Запускается до выполнения первого кадра
    // </summary>   
    //------------------------------------------------------------------------------
    void Start()
    {
        // Actions is only created when it is still null, so a dictionary that already exists,
        // including handlers from other panels, is kept rather than replaced.
        if (Actions == null)
            Actions = new Dictionary<string, Action<bool, string>>();
        // обнуляет окна после запуска сцены
        _currentPanel = null;
        // These flags are static and outlive the scene. Clearing them here keeps a dialog that was
        // open at the last unload from blocking clicks on every panel.
        WeaponPanelScript.IsShowWindowsForInfo = false;
        WeaponPanelScript.IsShowHappendPurchase = false;
        // The purchase callback receives a success flag and a product name. Consumables credit the
        // purchase first and then refresh the button. Other items only refresh, because ownership
        // is read back from the store in Reload().
        Action = (b, s) =>
        {
            if (IsConsumable)
            {
                Reload(b, s);
                Reload();
            }
            else
            {
                Reload();
            }
        };
        if (Actions != null)
        {
            // Registration is keyed by product name, so a second panel for the same product
            // replaces the first panel's callback instead of adding one.
            if (!Actions.ContainsKey(ProfuctName.ToString()))
            {
                Actions.Add(ProfuctName.ToString(), Action);
            }
            else
            {
                Actions[ProfuctName.ToString()] = Action;
            }
        }

        // устанавливает название оружия или патрона
        SetNameText();

        // перезагружает данные
        Reload();

        // изменяет цену 
        ReloadPrice();
    }
    //------------------------------------------------------------------------------
    //        Изменяет цену оружия или патрона
    // </summary>
    //------------------------------------------------------------------------------

    private void ReloadPrice()
    {
        UpdatePrice();
    }

    //------------------------------------------------------------------------------
    //        Изменяет внешний вид панели если не приобретено оружие
    // </summary>
    //------------------------------------------------------------------------------
    private void ReloadUnpurchased()
    {
        Image spriteChild = GetComponent<Image>();
        if (spriteChild != null)
        {
            spriteChild.color = new Color(1f, 1f, 0f);
        }
        spriteChild = GetSpriteChild();
        if (spriteChild != null)
        {
            spriteChild.color = new Color(1f, 1f, 0f);
        }
        var lockItem = GetLock();
        if (lockItem != null)
        {
            lockItem.gameObject.SetActive(true);
        }
        UpdateBuyButton(true);
    }

    /// <summary>
    /// вызывается после успешной или не успешной покупки патрона оружия или метеостанции
    /// </summary>
    private void Reload(bool result, string message)
    {
        if (result)
        {
            // Every callback checks the product name, so a result that arrives for some other
            // product never grants ammo or experience through this panel.
            if (message == ProfuctName.ToString())
            {
                if (ProfuctName == PurchasesName.experience_small_consume)
                {
                    //кнопка используется для покупки очков опыта
                    UpdateExperience(5000);
                }
                else if (ProfuctName == PurchasesName.experience_big_consume)
                {
                    //кнопка используется для покупки очков опыта
                    UpdateExperience(12000);
                }
                else
                {
                    //обновление количества патронов
                    var saver = new PlayerPrefsAmmo();
                    // The stored ammo is loaded, increased by 100 for this product and saved back
                    // under the same key. If the save is skipped, the purchase is lost.
                    var cartrideAmmo = saver.Load("СartridgeAmmo");
                    saver.AddCurrentWeaponCartidges(ProfuctName, cartrideAmmo, 100);
                    saver.Save("СartridgeAmmo", cartrideAmmo);
                }
                
                // The success dialog is tied to this panel. MessageHappend() does nothing while
                // another success dialog is still open.
                _currentPanel = this;
                _currentPanel.MessageHappend();

            }
        }
    }
    
    //------------------------------------------------------------------------------
    /// <summary>
    /// Изменяет цвет и активность кнопок в зависимости от результатов оплаты
    /// Вызывается после каждого действия с покупками
    /// </summary>
    //------------------------------------------------------------------------------
    public override void Reload()
    {
        // The two experience products get a pale yellow tint and a different purchase limit from
        // the ammo products.
        var expIsProductName = (ProfuctName == PurchasesName.experience_small_consume || ProfuctName == PurchasesName.experience_big_consume);

        Image spriteChild = GetSpriteChild();
        if (spriteChild != null)
        {
            spriteChild.color = Color.white;
            if (expIsProductName)
            {
                spriteChild.color = new Color(0.9f, 0.9f, 0.6f);
            }
        }

        Image spriteConctanz = GetComponent<Image>();
        if (spriteConctanz != null)
        {
            spriteConctanz.color = Color.white;
            if (expIsProductName)
            {
                spriteConctanz.color = new Color(0.9f, 0.9f, 0.6f);
            }
        }

        if (IsConsumable)
        {
            if (expIsProductName)
            {
                // Experience can be bought only while the global total is below 13000. At 13000 or
                // more the buy button is hidden.
                if (GetClobalExperience() >= 13000)
                {
                    UpdateBuyButton(false);
                }
                else
                {
                    UpdateBuyButton(true);
                }
            }
            else
            {
                //отображает патроны если их больше 399 патронов кнопка не активна
                var saver = new PlayerPrefsAmmo();
                var cartrideAmmo = saver.Load("СartridgeAmmo");
                var countYaroshenka = saver.GatCartidgesByPurchasesName(ProfuctName, cartrideAmmo);
                // The ammo limit is 400 rounds. For example, 350 rounds still allows a purchase,
                // which brings the count to 450, and after that the button is hidden.
                if (countYaroshenka >= 400)
                {
                    UpdateBuyButton(false);
                }
                else
                {
                    UpdateBuyButton(true);
                }
            }
        }
        else
        {
            ///если предмет заменяет другой отображает оружие и скрывает замок
            var lockItem = GetLock();
            if (lockItem != null)
            {
                lockItem.gameObject.SetActive(false);
            }

            // The button is hidden first. It is shown again only when ReloadUnpurchased() runs for
            // an item that is not owned.
            UpdateBuyButton(false);

            //отобращает склад и блокирует покупки если оружие уже куплено
            if (GetPurschesAndUpdateInStore(ProfuctName.ToString()) || GetGlobalVariableAsInt(ProfuctName.ToString()) == 1)
            {
                // Ownership reported by the store is written to the global variable as 1, so a
                // later check still finds the item owned even if the store lookup fails.
                if (GetGlobalVariableAsInt(ProfuctName.ToString()) == 0)
                {
                    SaveGlobalVariableInt(ProfuctName.ToString(), 1);
                }
            }
            else
            {
                // For an unowned item, the yellow tint, the lock and the buy button are all
                // applied here.
                ReloadUnpurchased();
            }
        }
    }

    /// <summary>
    /// Активирует и изменяет текст кнопки, меняет цвет спрайта кнопки
    /// </summary>
    /// <param name="state"></param>
    private void UpdateBuyButton(bool state)
    {
        var spriteChildButton = GetSpriteChildButton();
        if (spriteChildButton != null && spriteChildButton.gameObject != null)
        {
            spriteChildButton.gameObject.SetActive(state);
            if (state)
            {
                var textButton = GetButtonText();
                if (textButton != null)
                {
                    textButton.text = LocalizationManager.Instance.LocalizationCollection.String36;
                }
            }
            // Consumables always keep their price visible, even when the buy button is hidden at
            // the limit.
            if (PriceText != null && !IsConsumable)
            {
                PriceText.gameObject.SetActive(state);
            }
        }
    }

    //------------------------------------------------------------------------------
    //        отображает диалог подробной информации о оружии.
    //------------------------------------------------------------------------------
    public void ClickInfo()
    {
        // Only one dialog may be open at a time. Info, confirm and success dialogs each block the
        // others through shared static flags.
        if (!WeaponPanelScript.IsShowWindowsForInfo
            && !WeaponPanelScript.IsShowWindowsForResearch
            && !WeaponPanelScript.IsShowHappendPurchase)
        {
            _currentPanel = this;
            // если окно информации не отображено отображает окно на которое нажали
            WeaponPanelScript.IsShowWindowsForInfo = true;
            Window();
        }
    }

    
    //------------------------------------------------------------------------------
    //        запускает диалог покупки оружия. 
    // </summary>   
    //------------------------------------------------------------------------------
    public void ClickButton()
    {
        // The click does not open the dialog right away. It starts a 0.1 second timer, and
        // Update() opens the confirm dialog when the timer runs out, so the grey pressed colour
        // appears for one moment first.
        if (!WeaponPanelScript.IsShowWindowsForResearch
            && !WeaponPanelScript.IsShowWindowsForInfo
            && !WeaponPanelScript.IsShowHappendPurchase)
        {
            // если диалоговое окно не отображено запускает таймер который отображает диалоговое окно
            _searchButton = 0.1f;
            // кнопка становится серой пока отображается диалоговое окно
            Image spriteChildButton = GetSpriteChildButton();
            // The original button colour is stored here so Update() can restore it after
            // Message().
            _buttonColor = spriteChildButton.color;
            spriteChildButton.color = Color.grey;
        }
    }


    //------------------------------------------------------------------------------
    //        Обновляет логический таймер
    // </summary>   
    //------------------------------------------------------------------------------
    void Update()
    {
        // The close timers clear the flags after a short delay. This stops the click that closed a
        // dialog from also being taken as a new click on a panel.
        if (_closeOnWindow > 0)
        {
            _closeOnWindow -= Time.deltaTime;
            if (_closeOnWindow <= 0)
            {
                // While the success dialog is showing, _currentPanel is kept, because that dialog
                // still belongs to this panel.
                if (!WeaponPanelScript.IsShowHappendPurchase)
                    // после истечения времени разрешает отобразить диалоговое окно
                    _currentPanel = null;
                WeaponPanelScript.IsShowWindowsForInfo = false;
            }
        }

        if (_happendButton > 0)
        {
            _happendButton -= Time.deltaTime;
            if (_happendButton <= 0)
            {
                _currentPanel = null;
                // после истечения времени разрешает отобразить диалоговое окно
                WeaponPanelScript.IsShowHappendPurchase = false;
                WeaponPanelScript.IsShowWindowsForInfo = false;
            }
        }

        if (_searchButton > 0)
        {
            _searchButton -= Time.deltaTime;
            if (_searchButton <= 0)
            {
                _currentPanel = this;
                // после истечения времени отображает диалоговое окно

                Message();
                // возвращает кнопке цвет
                GetSpriteChildButton().color = _buttonColor;
            }
        }
    }
    //------------------------------------------------------------------------------
    //        Устанавливает заголовок кнопки
    // </summary>   
    //------------------------------------------------------------------------------
    public void SetNameText()
    {
        Image spriteChild = GetSpriteChild();
        if (spriteChild != null)
        {
            for (int i = 0; i < spriteChild.transform.childCount; i++)
            {
                Transform chil = spriteChild.transform.GetChild(i);
                // The child named "CanvasTextWeapon" shows the item name. The checks run in order:
                // rifle, then binoculars, then meteo station. If all three are None, the panel is
                // treated as ammo.
                if (chil.name == "CanvasTextWeapon")
                {
                    //Заголовок
                    Text label = chil.GetComponent<Text>();
                    if (Rifle != RiflesEnum.None)
                    {
                        label.text = WeaponPanelScript.GetName(Rifle);
                    }
                    else if (Binoculars != BinocularisEnum.None)
                    {
                        label.text = WeaponPanelScript.GetBinocularsName(Binoculars);
                    }
                    else if (Meteo != MeteoEnum.None)
                    {
                        label.text = WeaponPanelScript.GetMeteoName(Meteo);
                    }
                    else
                    {
                        label.text = WeaponPanelScript.GetCartridgeName(ProfuctName);
                    }

                }
                else if (chil.name == "CanvasTextWeapon1")
                {
                    //Заголовок
                    Text label = chil.GetComponent<Text>();
                    var text = WeaponPanelScript.GetExpCount(ProfuctName);
                    if (!string.IsNullOrEmpty(text))
                    {
                        label.text = text;
                    }
                    else
                    {
                        // When the product has no experience text, the default caption is 100 of
                        // the localised unit, which matches the 100 rounds added per ammo
                        // purchase.
                        label.text = $"100 {LocalizationManager.Instance.LocalizationCollection.String104}";
                    }
                }
            }
        }
    }

    /// <summary>
    /// Возвращает замок оружия
    /// Предмет использует заголовочный блок
    /// </summary>
    public Image GetLock()
    {
        // The child lookups cache the first match by name. If no child has that name, the cache
        // stays null and the search runs again on every call.
        if (_lock == null)
        {
            Image spriteChild = GetSpriteChild();
            if (spriteChild != null)
            {
                for (int i = 0; i < spriteChild.transform.childCount; i++)
                {
                    Transform chil = spriteChild.transform.GetChild(i);
                    if (chil.name == "Lock")
                    {
                        //Заголовок
                        _lock = chil.GetComponent<Image>();
                        break;
                    }
                }
            }
        }

        return _lock;
    }

    /// <summary>
    /// Возвращает кнопку 
    /// Предмет использует заголовочный блок и "обводку"
    /// </summary>
    public Text GetButtonText()
    {
        if (_buttonTextMesh == null)
        {
            Image spriteChild = GetSpriteChildButton();
            if (spriteChild != null)
            {
                _buttonTextMesh = spriteChild.gameObject.GetComponentInChildren<Text>();
            }
        }

        return _buttonTextMesh;
    }

    /// <summary>
    /// Возвращает меню кнопки
    /// </summary>
    public Image GetSpriteChildButton()
    {
        if (_childRendererButton == null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform chil = transform.GetChild(i);
                if (chil.name == "WeaponBotton")
                {
                    _childRendererButton = chil.GetComponent<Image>();
                    break;
                }
            }
        }
        return _childRendererButton;
    }
    /// <summary>
    /// Возвращает меню с фоном
    /// </summary>
    public Image GetSpriteChild()
    {
        if (_childRendererBackgound == null && transform != null)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                Transform chil = transform.GetChild(i);
                if (chil.name == "WeaponPanel2")
                {
                    _childRendererBackgound = chil.GetComponent<Image>();
                    break;
                }
            }
        }
        return _childRendererBackgound;
    }
    //------------------------------------------------------------------------------
    //        отображает диалоговое сообщение с 
    // </summary>
    //------------------------------------------------------------------------------
    public void Message()
    {
        WeaponPanelScript.IsShowWindowsForResearch = true;
        SniperWindwosMessage.ShowYesCancel(LocalizationManager.Instance.LocalizationCollection.String3,
            LocalizationManager.Instance.LocalizationCollection.String37, () =>
            {
                // Buy() is given the same product-name key that the callback was registered under
                // in Start(), which ties the purchase result back to this panel.
                Buy(ProfuctName.ToString());
                //сниперский диалог 
                WeaponPanelScript.IsShowWindowsForResearch = false;
                // Confirming waits 0.2 seconds before the info flag is cleared, and cancelling
                // waits 0.1 seconds.
                _closeOnWindow = 0.2f;
            }, () =>
            {
                _closeOnWindow = 0.1f;
                //сниперский диалог 
                WeaponPanelScript.IsShowWindowsForResearch = false;
            }, (obj) =>
            {
                return Instantiate(obj) as GameObject;
            });
    }

    //------------------------------------------------------------------------------
    /// <summary>
    ///        Отображает информацию о оружии (для этого создается новое окно)
    /// </summary>
    //------------------------------------------------------------------------------
    private void Window()
    {
        GameObject prefab = Resources.Load("Messages/MessageInfo") as GameObject;
        // If the MessageInfo prefab cannot be loaded, no window opens, but the info flag set in
        // ClickInfo() stays true.
        if (prefab != null)
        {
            MessageWND messageWindows = Instantiate(prefab).GetComponent<MessageWND>();
            messageWindows.Capiton.text = LocalizationManager.Instance.LocalizationCollection.String25;
            string text = "";
            if (Rifle != RiflesEnum.None)
            {
                text = WeaponPanelScript.GetWeaponInfo(Rifle);
            }
            else if (Binoculars != BinocularisEnum.None)
            {
                text = WeaponPanelScript.GetBinocularsInfo(Binoculars);
            }
            else if (Meteo != MeteoEnum.None)
            {
                text = WeaponPanelScript.GetMeteoInfo(Meteo);
            }
            else
            {
                var saver = new PlayerPrefsAmmo();
                var cartrideAmmo = saver.Load("СartridgeAmmo");
                text = WeaponPanelScript.GetCartridgeInfo(ProfuctName, cartrideAmmo);
            }
            messageWindows.Content.text = text;
            messageWindows.OkButton.text = LocalizationManager.Instance.LocalizationCollection.String18;
            messageWindows.ActionOk = () =>
            {
                _closeOnWindow = 0.1f;
            };
        }
    }

    /// <summary>
    /// выводит сообщение об успешной покупке
    /// </summary>
    public void MessageHappend()
    {
        // This check stops a second success dialog from opening while one is already on screen.
        if (WeaponPanelScript.IsShowHappendPurchase)
        {
            return;
        }
        WeaponPanelScript.IsShowHappendPurchase = true;
        SniperWindwosMessage.ShowОк(LocalizationManager.Instance.LocalizationCollection.String25,
            LocalizationManager.Instance.LocalizationCollection.String105, () =>
            {
                //сниперский диалог 
                _happendButton = 0.1f;
                // The flag is cleared straight away, while the 0.1 second timer in Update() clears
                // it again along with the panel and info state.
                WeaponPanelScript.IsShowHappendPurchase = false;
            }, (obj) =>
            {
                return Instantiate(obj) as GameObject;
            });
    }

}
