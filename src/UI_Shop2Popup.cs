/*
 * Shows a purchase dialog for one shop item. The player picks a quantity with plus and minus
 * buttons, a draggable knob or typed input, then buys with diamonds or guild coin.
 * CreateShop2Popup computes the affordable maximum, loads the bundle and calls Init. Each control
 * writes only the "num1" input. Update's refreshNumInput then clamps that input to buyNumMax and
 * mirrors it into the "num" label, bar, knob and total cost. Every fifth frame m_Data.curNum is
 * read back from that label, and the buy button sends curNum through NetCmd.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Settings for one popup, filled by CreateShop2Popup.
/// </summary>
public class Shop2Popup
{
    public int id;                      //商品ID
    public string name;                 //商品名字
    public int icon;                    //图标
    public string desc;                 //描述
    public int cost;                    //花费
    public int curNum;                  //目前选择的数量
    public int buyNumMax;               //当前可以购买的数量
    /// <summary>
    /// Purchase limit passed in; a value of 0 or less hides the limit text in Init.
    /// </summary>
    public int buyLimitMax;
    public ShopType type;
}

public class UI_Shop2Popup : MonoBehaviour
{
    /// <summary>
    /// Frame counter; held buttons step the quantity on frames where it is a multiple of 5.
    /// </summary>
    private long m_tick = 0;

    /// <summary>
    /// The plus button while it is held down, else null; set by its press handler.
    /// </summary>
    private GameObject m_AddObj;

    /// <summary>
    /// The minus button while it is held down, else null.
    /// </summary>
    private GameObject m_MinusObj;

    private Shop2Popup m_Data;

    /// <summary>
    /// buyNumMax is how many units the currency covers, by integer division: 250 diamonds at cost
    /// 60 give 4. For any other ShopType it stays 0. The quantity starts at 1 if at least one unit
    /// is affordable, else at 0.
    /// </summary>
    public static void CreateShop2Popup(int id, string name, int icon, string desc, int cost, int buyLimit, ShopType type)
    {
        Shop2Popup popup = new Shop2Popup();
        popup.id = id;
        popup.name = name;
        popup.icon = icon;
        popup.desc = desc;
        popup.cost = cost;
        popup.type = type;
        popup.buyLimitMax = buyLimit;
        if (type == ShopType.Nomall)
        {
            popup.buyNumMax = (int)PlayerData.RoleInfo.diamond / cost;
        }
        else if (type == ShopType.Guild)
        {
            popup.buyNumMax = (int)PlayerData.totalGuildCoin / cost;
        }
        
        if (popup.buyNumMax > 0)
        {
            popup.curNum = 1;
        }
        else
        {
            popup.curNum = 0;
        }
        CoroutineHost mono = CoroutineHost.GetCoroutineHost();
        List<string> loadBundleArr = new List<string>();
        loadBundleArr.Add(UIFactory.GetResPath<UI_Shop2Popup>());
        mono.StartCoroutine(ResourceMgr.LoadResBundle(loadBundleArr, () =>
        {
            UI_Shop2Popup uiInside = UIFactory.CreateGetUI<UI_Shop2Popup>();
            uiInside.Init(popup);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject, true);

        UIFactory.GrayShade2(-1, gameObject, 0.7f);

        UIEventListener.Get(transform.Find("guanbi").gameObject).onClick = (obj) =>
        {
            UIFactory.DestroyUI<UI_Shop2Popup>();
        };

        // Buys only a positive quantity. The popup is destroyed first, so the request runs on the
        // network coroutine host and the success hint is shown on that host's object.
        UIEventListener.Get(transform.Find("tan/pan/anniu").gameObject).onClick = (obj) =>
        {
            if (m_Data.curNum > 0)
            {
                if (m_Data.type == ShopType.Nomall)
                {
                    UIFactory.DestroyUI<UI_Shop2Popup>();
                    CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.BuyNormalShop(m_Data.id, m_Data.curNum, () =>
                    {
                        UI_Tips.MessageHint(CoroutineHost.GetNetCoroutineHost().gameObject, GameLocalData.GetLocalText("BuySuc"));
                    }));
                }
                else if (m_Data.type == ShopType.Guild)
                {
                    UIFactory.DestroyUI<UI_Shop2Popup>();
                    CoroutineHost.GetNetCoroutineHost().StartCoroutine(NetCmd.BuyGuildShop(m_Data.id, m_Data.curNum, () =>
                    {
                        UI_Tips.MessageHint(CoroutineHost.GetNetCoroutineHost().gameObject, GameLocalData.GetLocalText("BuySuc"));
                    }));
                }
            }
        };

        // Pressing sets m_tick to 0, so the next Update steps at once and then every fifth frame
        // until release.
        UIEventListener.Get(transform.Find("tan/pan/tiao/jia").gameObject).onPress = (obj, state) =>
        {
            if (state == true)
            {
                m_AddObj = obj;
                m_tick = 0;
            }
            else
            {
                m_AddObj = null;
            }
        };

        UIEventListener.Get(transform.Find("tan/pan/tiao/jian").gameObject).onPress = (obj, state) =>
        {
            if (state == true)
            {
                m_MinusObj = obj;
                m_tick = 0;
            }
            else
            {
                m_MinusObj = null;
            }
        };

        // Dragging the knob sets the quantity from the knob's position.
        UIEventListener.Get(transform.Find("tan/pan/tiao/point").gameObject).onDrag = (obj, delta) =>
        {
            dragPoint(obj, delta);
        };

        // The left pivot lets the bar's x scale grow from its left edge; the bar starts empty.
        transform.Find("tan/pan/tiao/jin1").GetComponent<UIWidget>().pivot = UIWidget.Pivot.Left;
        transform.Find("tan/pan/tiao/jin1").localScale = new Vector3(0, 1, 1);

        transform.Find("tan/neirong").GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        transform.Find("tan/neirong").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;


        // The input accepts integers only, from a number pad, at most 20 characters.
        transform.Find("tan/pan/tiao/num1/Label").GetComponent<UILabel>().trueTypeFont = null;
        transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.NumberPad;
        transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().validation = UIInput.Validation.Integer;
        transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().characterLimit = 20;
        transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().value = "0";
        transform.Find("tan/pan/tiao/num").GetComponent<UILabel>().text = "0";
    }

    void Start()
    {
    }

    void Update()
    {
        // Runs every frame, so typed, dragged or stepped values are clamped and shown.
        refreshNumInput();
        if ((m_tick % 5) == 0)
        {
            refreshAdd();
            refreshMinus();
            int curNum = 0;
            // curNum comes from the "num" label, which refreshNumInput writes only with a clamped
            // value.
            if (Int32.TryParse(transform.Find("tan/pan/tiao/num").GetComponent<UILabel>().text, out curNum))
            {
                m_Data.curNum = curNum;
            }
        }
        m_tick++;
    }
    /// <summary>
    /// Fills the icon, name and description and shows the starting quantity in both the input and
    /// the label. Guild items swap the price icon for the one from typedef entry 16.
    /// </summary>
    void Init(Shop2Popup data)
    {
        m_Data = data;
        UITool.ChangeSprIcon(transform.Find("tan/icon").GetComponent<UISprite>(), data.icon);
        transform.Find("tan/biaoti").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
        transform.Find("tan/biaoti").GetComponent<UILabel>().text = data.name;
        transform.Find("tan/neirong").GetComponent<UILabel>().text = data.desc;
        transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().value = data.curNum.ToString();
        transform.Find("tan/pan/tiao/num").GetComponent<UILabel>().text = data.curNum.ToString();
        if (data.buyLimitMax <= 0)
        {
            transform.Find("tan/pan/33ci").gameObject.SetActive(false);
        }
        if (data.type == ShopType.Guild)
        {
            UITool.ChangeSprIcon(transform.Find("tan/pan/zuanshi").GetComponent<UISprite>(), GameLocalData.GetTypedefDBByID(16).icon);
        }
    }

    /// <summary>
    /// Adds one to the typed value, with an unparsable value counting as 0. Clamps the result to
    /// [0, buyNumMax], writes it back and scales the bar to value / max.
    /// </summary>
    private void refreshAdd()
    {
        if (m_AddObj != null)
        {
            Transform parent = m_AddObj.transform.parent;


            int max = m_Data.buyNumMax; ;
            Transform jin = parent.Find("jin1");
            string val = parent.Find("num1").GetComponent<UIInput>().value;
            int curV;
            int.TryParse(val, out curV);
            curV += 1;
            if (curV < 0)
            {
                curV = 0;
            }
            if (curV > max)
            {
                curV = max;
            }

            parent.Find("num1").GetComponent<UIInput>().value = curV.ToString();
            jin.localScale = new Vector3(((float)curV / (float)max), 1, 1);
        }
    }

    /// <summary>
    /// Works like refreshAdd but subtracts one; a value of 0 stays 0.
    /// </summary>
    private void refreshMinus()
    {
        if (m_MinusObj != null)
        {
            Transform parent = m_MinusObj.transform.parent;

            int max = m_Data.buyNumMax;
            Transform jin = parent.Find("jin1");
            string val = parent.Find("num1").GetComponent<UIInput>().value;

            int curV;
            int.TryParse(val, out curV);
            curV -= 1;
            if (curV < 0)
            {
                curV = 0;
            }
            if (curV > max)
            {
                curV = max;
            }

            parent.Find("num1").GetComponent<UIInput>().value = curV.ToString();
            jin.localScale = new Vector3(((float)curV / (float)max), 1, 1);
        }
    }

    /// <summary>
    /// Parses as Int64, so long typed numbers still parse before clamping. With buyNumMax 4, typing
    /// 9 shows 4, fills the bar and shows 4 × cost. With buyNumMax 0 nothing is updated.
    /// </summary>
    private void refreshNumInput()
    {
        long val;
        if (Int64.TryParse(transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().value, out val))
        {
            Transform parent = transform.Find("tan/pan/tiao/num1").parent;
            int max = m_Data.buyNumMax;
            if (max == 0)
            {
                return;
            }
            if (val < 0)
            {
                val = 0;
            }
            if (val > max)
            {
                val = max;
            }
            transform.Find("tan/pan/tiao/num").GetComponent<UILabel>().text = val.ToString();

            transform.Find("tan/pan/tiao/num1").GetComponent<UIInput>().value = val.ToString();

            refreshStripe(parent.Find("jin1").GetComponent<UISprite>(), parent.Find("point").gameObject, (float)val / (float)max);
            transform.Find("tan/pan/zuanshiCnt").GetComponent<UILabel>().text = (val * m_Data.cost).ToString();
        }
    }

    /// <summary>
    /// Scales the bar to the fraction and puts the knob at the bar's x plus fraction × width, which
    /// relies on the bar's left pivot.
    /// </summary>
    void refreshStripe(UISprite sSpr, GameObject cycleObj, float precent)
    {
        sSpr.transform.localScale = new Vector3(precent, 1, 1);
        cycleObj.transform.localPosition = sSpr.transform.localPosition + new Vector3(precent * sSpr.width, 0, 0);
    }

    void dragPoint(GameObject _go, Vector2 _delta)
    {
        Transform parent = _go.transform.parent;

        int max = m_Data.buyNumMax;
        if (max == 0)
        {
            return;
        }

        // The knob jumps to the touch position; its offset from the bar start then becomes a whole
        // percent of the bar's width.
        _go.transform.position = CoroutineHost.GetCoroutineHost().TouchPosDown;

        Transform jin = parent.Find("jin1");

        float deltaX = _go.transform.localPosition.x - jin.localPosition.x;

        int precent = (int)(deltaX / jin.GetComponent<UISprite>().width * 100);
        int val = 0;
        // Rightward drags round the count up and leftward drags truncate: with max 7 at 50%, a
        // rightward drag gives 4 and a leftward drag gives 3.
        if (_delta.x > 0)
            val = Mathf.CeilToInt(precent * (float)max / 100);
        else
            val = (int)(precent * (float)max / 100);

        if (val < 0)
        {
            val = 0;
        }

        if (val > max)
        {
            val = max;
        }

        // The clamped count goes into the input, and the knob snaps to that count's position on
        // the bar.
        parent.Find("num1").GetComponent<UIInput>().value = val.ToString();
        jin.localScale = new Vector3(((float)val / (float)max), 1, 1);
        _go.transform.localPosition = jin.localPosition + new Vector3(jin.GetComponent<UISprite>().width * (float)val / max, 0, 0);
    }
}
