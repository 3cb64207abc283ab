/*
 * Shows a popup for a hero: its painting, its localized name, a background effect and a row of
 * stars, with the whole panel scaling in from zero. Create loads the bundle, creates the popup and
 * calls Init with the hero id. Awake adds a gray shade with its collider turned off, and the
 * coroutine started in Start turns that collider back on after one second. Until then the shade
 * takes no clicks while the panel scales in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_GetCaptain : MonoBehaviour
{
    public GameObject m_Shade;
    public static void Create(int heroid)
    {
        CoroutineHost host = CoroutineHost.GetCoroutineHost();
        List<string> list = new List<string>();
        list.Add(UIFactory.GetResPath<UI_GetCaptain>());
        host.StartCoroutine(ResourceMgr.LoadResBundle(list, delegate()
        {
            var ui = UIFactory.CreateGetUI<UI_GetCaptain>();

            ui.Init(heroid);
            UICommon.SetLayerWithChild(ui.gameObject, 8);
        }, true));
    }

    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);

        m_Shade = UIFactory.GrayShade(-1,gameObject, 0.7f);
        m_Shade.GetComponent<BoxCollider>().enabled = false;

        UITool.UIPopUp(this.gameObject);
    }


    void Start()
    {
        StartCoroutine(startAnim());
    }

    void Update()
    {
    }

    void Init(int heroId)
    {
        HerosDB herodb = GameLocalData.GetHerosDBByID(heroId);
        UITool.ChangeSprIcon(transform.Find("biaoxian/chuanz").GetComponent<UISprite>(), herodb.Paint);
        transform.Find("mingc").GetComponent<UILabel>().text = GameLocalData.GetLocalText(herodb.Name);
        UITool.CreateAnim(transform.Find("biaoxian/chuanz"), "SE_herobg", -1, null, true, true,5);
        transform.Find("4xing").gameObject.SetActive(false);
        transform.Find("5xing").gameObject.SetActive(false);
        GameObject instantObj = null;
        // Even star counts use the 4xing template and odd ones use 5xing. The chosen template is
        // cloned, named starInstantiate and activated, while both originals stay hidden.
        if(herodb.Star % 2 == 0)
        {
            instantObj = Instantiate(transform.Find("4xing").gameObject) as GameObject;
            instantObj.transform.parent = transform;
            instantObj.transform.localScale = new Vector3(1f, 1f, 1f);
            instantObj.transform.localPosition = transform.Find("4xing").localPosition;
        }
        else
        {
            instantObj = Instantiate(transform.Find("5xing").gameObject) as GameObject;
            instantObj.transform.parent = transform;
            instantObj.transform.localScale = new Vector3(1f, 1f, 1f);
            instantObj.transform.localPosition = transform.Find("5xing").localPosition;
        }
        instantObj.name = "starInstantiate";
        instantObj.SetActive(true);
        GameObject controlStar = instantObj.transform.Find("xing1").gameObject;


        // Clones xing1 once per star and places each copy on the slot xing1, xing2 and so on
        // inside the clone. With Star 5 the copies sit on xing1 to xing5. The template needs a
        // slot for every star, or Find returns null and reading localPosition throws.
        for (int i = 0; i < herodb.Star; i++)
        {
            GameObject star = Instantiate(controlStar) as GameObject;
            star.transform.parent = controlStar.transform.parent;
            star.transform.localScale = new Vector3(1f, 1f, 1f);
            star.transform.localPosition = instantObj.transform.Find("xing" + (i + 1).ToString()).localPosition;
        }



        // Starts at zero scale so the scale action in startAnim grows the panel from nothing.
        // Start runs later than Init, because Create calls Init right after the popup is created.
        this.transform.localScale = new Vector3(0, 0, 0);
    }

    IEnumerator startAnim()
    {
        iAction.AddAction(transform.gameObject, new ActionBezierScaleTo(0.5f, new Vector3(1.5f, 1.5f, 1), new Vector3(1, 1, 1)));
        yield return new WaitForSeconds(1);
        m_Shade.GetComponent<BoxCollider>().enabled = true;
    }
}
