/*
 * A mail-composition screen. Create loads the screen's resource bundle, builds it, and passes the
 * recipient name to Init through a WriteMailData. Awake wires the buttons and sets up two inputs:
 * a recipient box limited to 20 characters and a body box limited to 500. While the screen is
 * open, Update refreshes the character counter and placeholder every fifth frame, and each body
 * edit runs CheckInputContent to scroll the panel. Sending posts both texts with any attachment
 * set by AddAttach; on success it closes this screen and initialises UI_Bottom with the returned
 * group id and the recipient.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UI_WriteMail : MonoBehaviour
{
    WriteMailData mData;
    long mTicks = 0;
    Transform mInput1;
    Transform mInput2;
    Transform mLbl1;
    Transform mLbl2;
    UIPanel mScrPanel;

    /// <summary>
    /// Stays -1, with mAttachTime 0, until AddAttach sets both; the send button passes them
    /// unchanged.
    /// </summary>
    long mAttachId = -1;
    long mAttachTime = 0;

    static public void Create(string name ="")
    {
        var cor = CoroutineHost.GetCoroutineHost();
        var pathlist = new List<string>();
        pathlist.Add(UIFactory.GetResPath<UI_WriteMail>());
        cor.StartCoroutine(ResourceMgr.LoadResBundle(pathlist, () =>
        {
            var obj = UIFactory.CreateGetUI<UI_WriteMail>(null);
            WriteMailData data = new WriteMailData();
            // With the default argument, the recipient box starts empty.
            data.name = name;
            obj.Init(data);
        }));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject);

        UIEventListener.Get(transform.Find("xieyoujian/top/jia").gameObject).onClick = clickobj =>
        {
            UI_MailChooseTarget.Create(1);
        };

        UIEventListener.Get(transform.Find("xieyoujian/neirong/anniu/disan").gameObject).onClick = clickobj =>
        {
            UI_MailInsertReport.Create();
        };

        UIEventListener.Get(transform.Find("xieyoujian/neirong/send/shengji").gameObject).onClick = clickobj =>
        {
            // The body (mInput2) is passed before the recipient (mInput1), followed by the
            // constant 1 and the attachment pair.
            StartCoroutine(NetCmd.SendChat(mInput2.GetComponent<UIInput>().value, mInput1.GetComponent<UIInput>().value, 1, mAttachId, mAttachTime, (groupid) =>
            {
                UI_Tips.MessageHint(gameObject, GameLocalData.GetLocalText("SendMessSuc"));
                UIFactory.DestroyUI<UI_WriteMail>();
                UI_Bottom bot = UIFactory.FindUI<UI_Bottom>();
                bot.AddInitParam(groupid.ToString());
                bot.AddInitParam(mInput1.GetComponent<UIInput>().value);
                bot.Init(30,null);
            }));
        };

        UIEventListener.Get(transform.Find("xieyoujian/fanhui").gameObject).onClick = (GameObject clickobj) =>
        {
            UIFactory.DestroyUI<UI_WriteMail>();
        };

        mInput1 = transform.Find("xieyoujian/top/inputBox");
        mLbl1 = transform.Find("xieyoujian/top/aaa");
        mInput1.Find("Label").GetComponent<UILabel>().trueTypeFont = null;

        mInput1.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        mInput1.GetComponent<UIInput>().validation = UIInput.Validation.None;
        mInput1.GetComponent<UIInput>().characterLimit = 20;
        // The box starts with the label's designer text, then takes over that label for display;
        // Init later overwrites the value with the passed name.
        mInput1.GetComponent<UIInput>().value = mLbl1.GetComponent<UILabel>().text;
        mInput1.GetComponent<UIInput>().label = mLbl1.GetComponent<UILabel>();

        mInput2 = transform.Find("xieyoujian/neirong/sc1/ScrollView/inputBox2");
        mLbl2 = transform.Find("xieyoujian/neirong/sc1/ScrollView/neirong");
        mInput2.Find("Label").GetComponent<UILabel>().trueTypeFont = null;

        mInput2.GetComponent<UIInput>().keyboardType = UIInput.KeyboardType.Default;
        mInput2.GetComponent<UIInput>().validation = UIInput.Validation.None;
        mInput2.GetComponent<UIInput>().characterLimit = 500;
        mInput2.GetComponent<UIInput>().label = mLbl2.GetComponent<UILabel>();

        mLbl2.GetComponent<UILabel>().pivot = UIWidget.Pivot.TopLeft;
        mLbl2.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
        // Only the body label's collider is switched off; the recipient label keeps its own.
        mLbl2.GetComponent<BoxCollider>().enabled = false;


        mScrPanel = transform.Find("xieyoujian/neirong/sc1/ScrollView/").GetComponent<UIPanel>();
        
        mInput2.GetComponent<UIInput>().onChange.Add(new EventDelegate(() =>
        {
            CheckInputContent();
        }));

        UITool.UIPopUp(gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // BackKeyCallback is a single static slot, so this replaces any earlier handler; OnDestroy
        // clears it.
        UIFactory.BackKeyCallback = () =>
         {
             UIFactory.DestroyUI<UI_WriteMail>();
         };

        // Clearing the body label here makes the first refresh show "0/500" and the placeholder.
        mLbl2.GetComponent<UILabel>().text = string.Empty;
    }

    private void OnDestroy()
    {
        UIFactory.BackKeyCallback = null;
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshes on ticks 0, 5, 10, and so on, cutting the number of Find calls per frame.
        if (mTicks % 5 == 0)
        {
            RefreshInputBox();
        }
        mTicks++;
    }

    void Init(WriteMailData data)
    {
        mData = data;
        mInput1.GetComponent<UIInput>().value = data.name;
    }

    void RefreshInputBox()
    {
        // Counts the characters in the displayed label, so "hello" gives "5/500".
        transform.Find("xieyoujian/neirong/zi").GetComponent<UILabel>().text = mLbl2.GetComponent<UILabel>().text.Length + "/500";

        // The "youjian" node is shown only while the body is empty.
        if (mLbl2.GetComponent<UILabel>().text == string.Empty)
        {
            transform.Find("xieyoujian/youjian").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("xieyoujian/youjian").gameObject.SetActive(false);
        }
    }

    void CheckInputContent()
    {
        // The check fires when the label's height comes within 44 of the visible bottom. With a
        // panel height of 300 and clipOffset.y of 0, it triggers at 256. It then shifts the clip
        // and panel by 22 in opposite directions and moves the input down 22, so each edit scrolls
        // at most one 22-unit step.
        if (mLbl2.GetComponent<UIWidget>().height >= (mScrPanel.height - mScrPanel.clipOffset.y - 44))
        {
            mScrPanel.clipOffset -= new Vector2(0f, 22f);
            mScrPanel.transform.localPosition = new Vector3(mScrPanel.transform.localPosition.x, mScrPanel.transform.localPosition.y + 22f, mScrPanel.transform.localPosition.z);
            mInput2.localPosition = new Vector3(mInput2.localPosition.x, mInput2.localPosition.y - 22f, mInput2.localPosition.z);
        }
    }


    /// <summary>
    /// Replaces the entire body text with content; it does not append to it.
    /// </summary>
    public void AddAttach(long id,long time,string content)
    {
        mAttachId = id;
        mAttachTime = time;
        mInput2.GetComponent<UIInput>().value = content;
    }

    public void SetName(string name)
    {
        mInput1.GetComponent<UIInput>().value = name;
    }
}
/// <summary>
/// This screen only reads name from WriteMailData.
/// </summary>
public class WriteMailData
{
    public string name;
    public List<ContectFriendData> friends = new List<ContectFriendData>();
}
public class ContectFriendData
{
    public int icon;
    public string name;
}
