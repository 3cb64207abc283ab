/*
 * Shows a reward popup with resource lines and item, unit or hero icons, then plays a fixed
 * entry-and-exit animation and destroys itself. The two CreateReward coroutines gather rewards
 * either from PlayerData's pending lists or from a comma-separated string. Each one calls Create,
 * waits until the popup is gone, and then shows one UI_GetCaptain popup per hero, each only after
 * the previous one closes. Create loads the bundle asynchronously and calls Init with the lists.
 * Start launches startAnim, and its final DestroyUI is what ends the waiting loops.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UI_Reward : MonoBehaviour {

    private Bounds m_IconBounds;
	
	public static IEnumerator CreateReward() {

        // Short delay before PlayerData's pending lists are read.
        yield return new WaitForSeconds(0.2f);

        if (PlayerData.AddRes.Count > 0 || PlayerData.AddItem.Count > 0)
        {
            // Copies are passed because Init runs later, once the bundle loads, so the panel shows
            // the lists as they were at this moment.
            Create(new List<ResBean>(PlayerData.AddRes), new List<RewardBean>(PlayerData.AddItem));
        }

        yield return new WaitForSeconds(0.01f);
        // Polls each frame until the popup has destroyed itself, which startAnim does a few
        // seconds after Start.
        while (UIFactory.FindUI<UI_Reward>() != null)
        {
            yield return null;
        }

        // Heroes are shown one at a time: each UI_GetCaptain must disappear before the next is
        // created.
        for (int i = 0; i < PlayerData.AddHero.Count; i++)
        {
            UI_GetCaptain.Create(PlayerData.AddHero[i].id);

            //wait frame until the UI disppear
            yield return new WaitForSeconds(0.01f);
            while (UIFactory.FindUI<UI_GetCaptain>() != null)
            {
                yield return null;
            }
        }
	}

    public static IEnumerator CreateReward(string reward)
    {
        List<ResBean> res = new List<ResBean>();
        List<RewardBean> rewards = new List<RewardBean>();

        // Example: "1|5|100,2|7|3" gives one resource with value "100" and one item with id 7 and
        // count 3. Empty pieces, such as the one after a trailing comma, are skipped.
        string[] arr = reward.Split(',');

        for (int i = 0; i < arr.Length; i++)
        {
            //MAP FORMAT : type1|id1|value1,type2|id2|value2...
            if (arr[i] == string.Empty) { continue; }

            string[] _arr = arr[i].Split('|');

            // Source type codes map to RewardBean.type as item 2→1, unit 5→2 and hero 4→3,
            // matching the cases in Init. Any other code, including 3, is dropped.
            switch (int.Parse(_arr[0]))
            {
                case 1:
                    //资源类型
                    TypedefDB tdb = GameLocalData.GetTypedefDBByID(int.Parse(_arr[1]));
                    ResBean resb = new ResBean();
                    resb.type = tdb.Id;

                    //multi
                    resb.value = _arr[2];
                    res.Add(resb);
                    break;

                case 2:
                    //道具
                    ItemDB idb = GameLocalData.GetItemDBByID(int.Parse(_arr[1]));
                    RewardBean rb = new RewardBean();
                    rb.id = idb.Id;
                    rb.type = 1;
                    rb.c = int.Parse(_arr[2]);
                    rewards.Add(rb);
                    break;

                case 4:
                    //Heroes
                    HerosDB hdb = GameLocalData.GetHerosDBByID(int.Parse(_arr[1]));
                    RewardBean _rb = new RewardBean();
                    _rb.id = hdb.Id;
                    _rb.type = 3;
                    _rb.c = int.Parse(_arr[2]);
                    rewards.Add(_rb);
                    break;

                case 5:
                    UnitsDB udb = GameLocalData.GetUnitsDBByID(int.Parse(_arr[1]));
                    RewardBean __rb = new RewardBean();
                    __rb.id = udb.Id;
                    __rb.type = 2;
                    __rb.c = int.Parse(_arr[2]);
                    rewards.Add(__rb);
                    break;

                default:
                    break;
            }
        }

        if (res.Count > 0 || rewards.Count > 0)
        {
            Create(new List<ResBean>(res), new List<RewardBean>(rewards));
        }

        yield return new WaitForSeconds(0.01f);
        while (UIFactory.FindUI<UI_Reward>() != null)
        {
            yield return null;
        }

        // Only hero rewards open UI_GetCaptain, in the order they appear in the string.
        for (int i = 0; i < rewards.Count; i++)
        {
            if(rewards[i].type == 3){
            UI_GetCaptain.Create(rewards[i].id);

            //wait frame until the UI disppear
            yield return new WaitForSeconds(0.01f);
            while (UIFactory.FindUI<UI_GetCaptain>() != null)
            {
                yield return null;
            }
            }
        }
    }

	public static void Create(List<ResBean> resList,List<RewardBean> itemList){
        // Removing any existing panel first keeps a single reward popup on screen.
        UIFactory.DestroyUI<UI_Reward>();

		CoroutineHost coroutineHost = CoroutineHost.GetCoroutineHost();
		List<string> lst = new List<string>();
		lst.Add(UIFactory.GetResPath<UI_Reward>());
		coroutineHost.StartCoroutine(ResourceMgr.LoadResBundle(lst, () => {
			UI_Reward lance = UIFactory.CreateGetUI<UI_Reward>(null, false);
			lance.Init(resList,itemList);
            // Layer 8 is applied to the panel and every child after Init has built the reward
            // clones.
            UICommon.SetLayerWithChild(lance.gameObject, 8);
		}));
	}

	void Awake(){
        // Only x and z are zeroed; the prefab's y is kept, so the panel and the template are
        // centred horizontally.
        transform.Find("jiangli").localPosition = new Vector3(0f, transform.Find("jiangli").localPosition.y, 0f);
        transform.Find("jiangli/reward0").localPosition = new Vector3(0f, transform.Find("jiangli/reward0").localPosition.y, 0f);
        m_IconBounds = NGUIMath.CalculateRelativeWidgetBounds(transform.Find("reward0"), true);

        UITool.UIPopUp(this.gameObject);
	}

	// Use this for initialization
	void Start () {
        StartCoroutine(startAnim());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void Init(List<ResBean> resList,List<RewardBean> itemList){
        UITool.PlaySound("m_box", 0f);
        // There are six fixed resource slots, res1 to res6. The first entries fill them and unused
        // slots are hidden, so resources past the sixth are not shown.
        for (int i = 0; i < 6; i++)
        { 
            if (i < resList.Count)
            {
                TypedefDB tb = GameLocalData.GetTypedefDBByID(resList[i].type);
                // The value is wrapped in NGUI colour markup, so it appears green after the
                // localized name.
                transform.Find("jiangli/res"+(i+1)+"/10000").GetComponent<UILabel>().text = GameLocalData.GetLocalText(tb.Name) + " [00ff00]" + resList[i].value + "[-]";
                UITool.ChangeSprIcon(transform.Find("jiangli/res" + (i + 1) + "/zijing").GetComponent<UISprite>(), tb.icon);
            }
            else
            {
                transform.Find("jiangli/res" + (i + 1)).gameObject.SetActive(false);
            }
        }

        GameObject templet = transform.Find("jiangli/reward0").gameObject;
	    // The template stays hidden and is only cloned.
	    templet.SetActive(false);

        Vector3 offset = new Vector3(0, 0, 0);
        float w = (float)transform.Find("jiangli/reward0/shanguang").GetComponent<UISprite>().width;
        // Rows are spaced by the glow sprite's height plus 5.
        float h = (float)transform.Find("jiangli/reward0/shanguang").GetComponent<UISprite>().height + 5;
        float row = 0f;
        // Odd counts use three columns starting at the template; even counts use four starting
        // half a cell left, so a single row is centred. For example, 2 items land at -w/2 and
        // +w/2, 4 items at -1.5w to +1.5w, and 3 items at -w, 0 and +w.
        if (itemList.Count % 2 != 0)
        {
            row = 3f;
            offset += templet.transform.localPosition;
            offset += itemList.Count >= 3 ? -new Vector3(w, 0f, 0f) : new Vector3(0, 0f, 0f);
        }
        else { 
            row = 4f;

            offset += templet.transform.localPosition - new Vector3(w / 2, 0f, 0f);
            offset = itemList.Count >= 4 ? offset - new Vector3(w, 0f, 0f) : offset;
        }

        for (int i = 0; i < itemList.Count; i++) {
            UnityEngine.GameObject obj = Instantiate (templet) as UnityEngine.GameObject;
            obj.transform.parent = templet.transform.parent;
            obj.transform.localScale = new Vector3(1f,1f,1f);
            // The column is i modulo row and the row is i/row truncated to an integer. With 5
            // items and row 3, item 4 goes to column 1 of the second row, one h lower.
            obj.transform.localPosition = offset + new Vector3((i % row) * w, -((int)(i / row) * (int)h), 0);
            obj.SetActive(true);

            // Types outside 1 to 3 keep the template's icon and name.
            switch(itemList[i].type){
                case 1:
                    ItemDB idb = GameLocalData.GetItemDBByID (itemList [i].id);
                    UITool.ChangeSprIcon (obj.transform.Find ("icon/icon").GetComponent<UISprite> (), idb.Icon1);
                    obj.transform.Find ("icon/mzi1").GetComponent<UILabel> ().text = GameLocalData.GetLocalText (idb.Name);
                    break;
                case 2:
                    UnitsDB udb = GameLocalData.GetUnitsDBByID (itemList [i].id);
                    UITool.ChangeSprIcon (obj.transform.Find ("icon/icon").GetComponent<UISprite> (), udb.Icon);
                    obj.transform.Find ("icon/mzi1").GetComponent<UILabel> ().text = GameLocalData.GetLocalText (udb.Name);
                    break;
                case 3:
                    HerosDB hdb = GameLocalData.GetHerosDBByID (itemList [i].id);
                    UITool.ChangeSprIcon (obj.transform.Find ("icon/icon").GetComponent<UISprite> (), hdb.Icon);
                    obj.transform.Find ("icon/mzi1").GetComponent<UILabel> ().text = GameLocalData.GetLocalText (hdb.Name);
                    break;
            }

            obj.transform.Find ("icon/10").GetComponent<UILabel> ().text = itemList [i].c.ToString ();

			// The glow spins endlessly, 90 degrees every half second.
			iAction.AddAction(obj.transform.Find("shanguang").gameObject, new ActionForever(
                new ActionRotateBySimple(0.5f, new Vector3(0f, 0f, 90f))
                ));
        }
	}

    private IEnumerator startAnim()
    {
		// Timeline: a 0.5 s scale action between the 1.5 and 1 scales, a 2 s hold, a 10-unit lift
		// over 0.1 s, then a 0.5 s drop toward -Screen.height together with a 1 s fade, and
		// destruction about 3.2 s after the start.
		iAction.AddAction(transform.Find("jiangli").gameObject, 
			new ActionBezierScaleTo(0.5f, new Vector3(1.5f, 1.5f, 1f), new Vector3(1f, 1f, 1f))
		);
        yield return new WaitForSeconds(2f);

		iAction.AddAction(transform.Find("jiangli").gameObject, 
			new ActionAcceleratedMoveTo(0.1f, transform.Find("jiangli").localPosition + new Vector3(0f, 10f, 0f), false));
		yield return new WaitForSeconds(0.2f);

		iAction.AddAction(transform.Find("jiangli").gameObject, 
			new ActionAcceleratedMoveTo(0.5f, new Vector3(0f, -Screen.height, 0f), true));
		iAction.AddAction(transform.Find("jiangli").gameObject, new ActionFadeOutNGUI(1f, 1f));
        yield return new WaitForSeconds(1f);
        UIFactory.DestroyUI<UI_Reward>();
    }
}
