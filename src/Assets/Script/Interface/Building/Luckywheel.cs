/*
 * Builds and runs a daily prize wheel with twelve slots. Init fills ID_product with gold, gem, one
 * "S" entry and three random goods, products and crops each, and gives each slot its icon. It then
 * reads the saved wheel record to restore free spins, the gem price and the star row. The
 * luckywheel record is replaced by every DataManager.UpdateLuckyWheel call, so each Check method
 * reads its latest state. The spin itself runs elsewhere: BeginSpin hides the close button, and
 * Bonus(i) takes the stopped slot index, pays the prize and shows the close button again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Luckywheel : GenericSingletonClass<Luckywheel> {
    public GameObject panelLuckyWheel;
    public ItemCircle itemcircle;
    public Text tx_gem;
    public Button btspin;
    public Button bt_newspin;
    public Image[] icon_bonus;
    public List<string> ID_product;
    public List<GameObject> grid_star;
    public GameObject effect;
    public Image icon;
    public Sprite spriteStar;
    public Sprite spriteGem;
    public GameObject mask;
    public Button btnclose;
    Animator animatornewspin;
    /// <summary>
    /// Saved wheel state (TIME, ACTIVE, GEM, STAR). Each change goes through DataManager, and the
    /// returned record is stored back here.
    /// </summary>
    LUCKYWHEEL luckywheel;
    private void Start() {
        animatornewspin = bt_newspin.GetComponent<Animator>();
        bt_newspin.onClick.AddListener(BuySpin);
        btnclose.onClick.AddListener(OnClose);
        // Init runs after the listeners are attached. Its CheckSpin call needs animatornewspin,
        // which is set just above.
        Init();
    }
    private void OnMouseUp() {
        if (CameraController.Instance.CheckCamera())
            return;
        if (CameraController.Instance.GetSpeed())
            return;
        ShowLuckyWheel();
    }
    public void ShowLuckyWheel() {
        panelLuckyWheel.SetActive(true);
    }
    //Tạo Vòng quay bao gồm sản phẩm random và sản phẩm cố định
    private void Init() {
        luckywheel = DataManager.Instance.GetLuckywheel();
        ID_product.Clear();
        int level = GameManager.Instance.Level;
        //Mặc định Vàng và kim cương
        ID_product.Add("GOLD");
        ID_product.Add("GEM");

        // The int overload of Random.Range leaves out its upper bound, so this adds one of "S1" to
        // "S11".
        ID_product.Add("S" + Random.Range(1, 12));
        //Vật phẩm ngẫu nhiên
        List<GOOD> good = new List<GOOD>();
        List<GOOD> good_temp = DataManager.Instance.GetAllGood(100);
        // Contains skips repeats, so the pool must hold at least three distinct entries or this
        // loop never finishes. The two loops below follow the same rule.
        while (good.Count < 3) {
            GOOD randomgood = good_temp[Random.Range(0, good_temp.Count)];
            if (!good.Contains(randomgood)) {
                good.Add(randomgood);
                ID_product.Add(randomgood.ID);
            }
        }
        List<PRODUCT> product = new List<PRODUCT>();
        List<PRODUCT> product_temp = DataManager.Instance.GetAllProduct(100);
        while (product.Count < 3) {
            PRODUCT randomproduct = product_temp[Random.Range(0, product_temp.Count)];
            if (!product.Contains(randomproduct)) {
                product.Add(randomproduct);
                ID_product.Add(randomproduct.ID);
            }
        }
        List<CROP> crop = new List<CROP>();
        List<CROP> crop_temp = DataManager.Instance.GetCrop(100);
        while (crop.Count < 3) {
            CROP randomcrop = crop_temp[Random.Range(0, crop_temp.Count)];
            if (!crop.Contains(randomcrop)) {
                crop.Add(randomcrop);
                ID_product.Add(randomcrop.ID);
            }
        }
        // ID_product now holds 2 + 1 + 3 + 3 + 3 = 12 IDs, so icon_bonus needs at least twelve
        // images in the same slot order.
        for (int i = 0; i < ID_product.Count; i++) {
            if (ID_product[i] == "GOLD") {
                icon_bonus[i].sprite = spriteStar;
                continue;
            } else if (ID_product[i] == "GEM") {
                icon_bonus[i].sprite = spriteGem;
                continue;
            }
            icon_bonus[i].sprite = Configuration.Instance.GetIconProduct(ID_product[i]);

        }
        CheckTime();
        CheckSpin();
        CheckStar();
    }
    public void CheckTime() {
        //Kiểm tra nếu đã sang ngày mới thì tiến hành update lại số lượt quay vòng quay
        System.DateTime temp = System.DateTime.Parse(luckywheel.TIME);
        System.TimeSpan time = System.DateTime.Now.Subtract(temp);
        // Adds up whole seconds and drops milliseconds. A refresh is due once a full 24 hours has
        // passed since the stored TIME, not at a calendar change.
        float secondtotal = (time.Days * 24 * 60 * 60) + (time.Hours * 60 * 60) + (time.Minutes * 60) + time.Seconds;
        if (secondtotal >= 60 * 60 * 24) {
            // Calls the same overload as BuySpin, but with a fixed 2 where BuySpin passes GEM + 2.
            luckywheel = DataManager.Instance.UpdateLuckyWheel(luckywheel, 1, 2);
        }
    }
    public void CheckStar() {
        for (int i = 0; i < grid_star.Count; i++) {
            // Turns on the first STAR entries of grid_star. For example, STAR 2 lights entries 0
            // and 1 and hides the rest.
            if (i < luckywheel.STAR) {
                grid_star[i].SetActive(true);
                continue;
            }
            grid_star[i].SetActive(false);
        }
    }
    public void CheckSpin() {
        //Nếu còn lượt thì cho qua QUAY LUÔN
        Image img = bt_newspin.GetComponent<Image>();
        // With no free spin left, the spin button is blocked under the mask, and the buy button is
        // lit and animated. Otherwise the buy button is greyed and disabled.
        if (luckywheel.ACTIVE == 0) {
            btspin.enabled = false;
            mask.SetActive(true);
            img.color = new Color(1, 1, 1, 1);
            bt_newspin.enabled = true;
            animatornewspin.enabled = true;
            itemcircle.CheckCircle(false);
        } else {
            btspin.enabled = true;
            mask.SetActive(false);
            img.color = new Color(0.3f, 0.3f, 0.3f, 0.3f);
            bt_newspin.enabled = false;
            animatornewspin.enabled = false;
            itemcircle.CheckCircle(true);
        }
        // Shows the current gem price of a bought spin.
        tx_gem.text = luckywheel.GEM + "";
    }
    public void BeginSpin() {
        btnclose.gameObject.SetActive(false);
    }
    public void Bonus(int i) {
        // Maps the wheel's stop index back to a slot in reverse order, modulo 12. For example, i =
        // 0 gives slot 0 (GOLD) and i = 3 gives slot 9.
        Debug.Log("thang duoc thuong la" + ID_product[(12 - i) % 12]);
        // Stores the current time and 0 while keeping the price. CheckSpin then refreshes the
        // buttons from the returned record.
        luckywheel = DataManager.Instance.UpdateLuckyWheel(luckywheel, System.DateTime.Now.ToString(), 0, luckywheel.GEM);
        CheckSpin();
        ReciveBonus(ID_product[(12 - i) % 12]);
        btnclose.gameObject.SetActive(true);
    }
    public void BuySpin() {
        // UpdateGem is given the negative price. If it returns false, nothing is bought and the
        // wheel stays as it is.
        if (!GameManager.Instance.UpdateGem(-luckywheel.GEM))
            return;
        // Each purchase raises the price by 2. For example, paying 2 makes the next spin cost 4.
        luckywheel = DataManager.Instance.UpdateLuckyWheel(luckywheel, 1, luckywheel.GEM + 2);
        CheckSpin();
    }
    private void ReciveBonus(string ID) {
        // The pop-up effect starts before the reward is applied and runs on its own for 1.2
        // seconds.
        StartCoroutine(Effect(ID));
        //nếu nhận sao thì update trong bảng và trong danh sách trên vòng quay
        if (ID == "GOLD") {
            int value = 0;
            // The gold amount depends on STAR before this update: 0 gives 500, 1 gives 1000, and
            // any other value gives 1500.
            if (luckywheel.STAR == 0)
                value = 500;
            else if (luckywheel.STAR == 1)
                value = 1000;
            else
                value = 1500;
            GameManager.Instance.UpdateGold(value);
            // Updates the record through the one-argument overload, then redraws the star row from
            // the returned STAR.
            luckywheel = DataManager.Instance.UpdateLuckyWheel(luckywheel);
            CheckStar();
        } else if (ID == "GEM") {
            GameManager.Instance.UpdateGem(1);
        } else
            DataManager.Instance.UpdateCenterStorage(ID, 1);
    }
    IEnumerator Effect(string ID) {
        Debug.Log(ID);
        if (ID == "GOLD") {
            icon.sprite = spriteStar;
        }
        if (ID == "GEM") {
            icon.sprite = spriteGem;
        }
        if (ID != "GEM" && ID != "GOLD")
            icon.sprite = Configuration.Instance.GetIconProduct(ID);
        effect.SetActive(true);
        // Keeps the prize icon visible for 1.2 seconds, then hides it again.
        yield return new WaitForSeconds(1.2f);
        effect.SetActive(false);
    }
    private void OnClose() {
        panelLuckyWheel.SetActive(false);
    }
}
