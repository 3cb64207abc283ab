/*
 * Builds and shows a detail panel for a single mail or a single battle report. Both static entry
 * points first load the panel's resource bundle through a coroutine on a shared host. In the load
 * callback they create the panel, compose its localized body text and pass a MailContentData to
 * Init. Init chooses between two layouts, one with resource slots, cloned reward icons and a
 * collect button and one with text only, and then stores the data in m_Data. Awake wires the
 * collect button, which sends m_Data.id to the server, marks the stored mail as collected and
 * refreshes the mail list if it is open, while Start and OnDestroy set and clear the shared
 * back-key handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson;
using System.Linq;

/// <summary>
/// Unity component on the mail detail prefab. Awake runs when UIFactory instantiates it, which is
/// before the static creators call Init, so the button handlers exist before any data is shown.
/// </summary>
public class UI_MailContent : MonoBehaviour
{

    //当前显示的邮件
    MailContentData m_Data;

    static UIEventListener.VoidDelegate onGetAttchCallback;
    static Action  onGetAttchComplete;

    /// <summary>
    /// Entry point for a regular mail. _info.type selects a MailDB row whose Text and MainTitle
    /// keys give the localized body template and title. Resources, heroes, ships, items and goods
    /// become the attachment data, and a status of 2 is passed on as "attachment already taken".
    /// The optional callback runs after Init, once the bundle has loaded, not when this method
    /// returns.
    /// </summary>
    public static  void CreateMailContent(MailDetailInfo _info, Action callback = null)
    {
        // The coroutine runs on a shared host rather than on this component, because no panel
        // instance exists yet at this point.
        CoroutineHost mHost = CoroutineHost.GetCoroutineHost();
        List<string> resNameList = new List<string>();
        resNameList.Add(UIFactory.GetResPath<UI_MailContent>());
        // The panel is created inside the load callback, so everything below runs asynchronously
        // once the bundle is ready; the trailing true is passed to LoadResBundle unchanged.
        mHost.StartCoroutine(ResourceMgr.LoadResBundle(resNameList, delegate ()
        {
            UI_MailContent ui = UIFactory.CreateGetUI<UI_MailContent>(null, false);
            MailDB dbMail = GameLocalData.GetMailDBByID(_info.type);
            
            string content = string.Empty;
            if (_info.param != null && _info.param.Count > 0)
            {
                for (int i = 0; i < _info.param.Count; i++)
                {
                    // Only parameters wrapped in square brackets are treated as localization keys.
                    // For example, "[abc]" becomes "abc" and is then replaced by
                    // GetLocalText("abc"). The list is rewritten in place, so afterwards
                    // _info.param holds the localized values.
                    if (_info.param[i].Contains("[") && _info.param[i].Contains("]"))
                    {                      
                        _info.param[i] = _info.param[i].Replace("[", string.Empty);
                        _info.param[i] = _info.param[i].Replace("]", string.Empty);
                        _info.param[i] = GameLocalData.GetLocalText(_info.param[i]);
                    }
                }
                // The localized template's {0}, {1}... placeholders are filled from the parameters
                // in order. A template that refers to more placeholders than there are parameters
                // makes string.Format throw a FormatException.
                content = string.Format(GameLocalData.GetLocalText(dbMail.Text), _info.param.ToArray());
            }
            else
            {
                // With no parameters the text is used as is, so any braces in it are not
                // interpreted by string.Format.
                content = (GameLocalData.GetLocalText(dbMail.Text));
            }
            
            Dictionary<int, int> temResDic = new Dictionary<int, int>();
            List<RewardData> temRewardList = new List<RewardData>();
            // At most the first four resources are kept, matching the four resource slots that
            // Init fills. Keys are template ids, so a template id repeated among those four makes
            // Dictionary.Add throw an ArgumentException.
            for (int i = 0; i < 4; i++)
            {
                if (i < _info.resource.Count)
                {
                    temResDic.Add(_info.resource[i].templateId, _info.resource[i].count);
                }
            }
            // Heroes, ships, items and goods all go into one reward list, in that order. Each
            // lookup needs a matching table row; heroes and ships use Icon, while items and goods
            // use Icon1.
            for (int i = 0; i < _info.heros.Count; i++)
            {
                HerosDB tempHero = GameLocalData.GetHerosDBByID(_info.heros[i].templateId);
                temRewardList.Add(RewardData.CreateData(_info.heros[i].templateId, _info.heros[i].count, tempHero.Icon,4, GameLocalData.GetLocalText(tempHero.Name)));
            }
            for (int i = 0; i < _info.feichuan.Count; i++)
            {
                UnitsDB dbUnit = GameLocalData.GetUnitsDBByID(_info.feichuan[i].templateId);
                temRewardList.Add(RewardData.CreateData(_info.feichuan[i].templateId, _info.feichuan[i].count, dbUnit.Icon, 3, GameLocalData.GetLocalText(dbUnit.Name)));
            }
            for (int i = 0; i < _info.items.Count; i++)
            {
                ItemDB dbItem = GameLocalData.GetItemDBByID(_info.items[i].templateId);
                temRewardList.Add(RewardData.CreateData(_info.items[i].templateId, _info.items[i].count, dbItem.Icon1, 3, GameLocalData.GetLocalText(dbItem.Name)));
            }
            for (int i = 0; i < _info.goods.Count; i++)
            {
                ItemDB dbItem = GameLocalData.GetItemDBByID(_info.goods[i].templateId);
                temRewardList.Add(RewardData.CreateData(_info.goods[i].templateId, _info.goods[i].count, dbItem.Icon1, 3, GameLocalData.GetLocalText(dbItem.Name)));
            }
            // The title is the localized MainTitle. A status equal to 2 becomes isgetAtt, which
            // makes Init disable the collect button.
            ui.Init(MailContentData.CreateData(_info.mailId,_info.sendTime,GameLocalData.GetLocalText(dbMail.MainTitle), content, temResDic, temRewardList, _info.status==2));
            if (callback != null)
            {
                callback();
            }
        }, true));
    }

    /// <summary>
    /// Entry point for a battle report. Exactly one branch below builds tempContent, chosen by
    /// which bean on info is non-null, checked in this order: fight or gathering, transport, spy,
    /// and otherwise the generic normalBean path, which formats the caller-supplied content
    /// template. The caller's title and time are shown as given, and the panel never receives
    /// attachments.
    /// </summary>
    public static void CreateFightReportContent(string _title, string content, long time, FightReportDetailInfo info,Action callback=null)
    {
        // Same load-then-build sequence as CreateMailContent, using the same bundle path.
        CoroutineHost mHost = CoroutineHost.GetCoroutineHost();
        List<string> resNameList = new List<string>();
        resNameList.Add(UIFactory.GetResPath<UI_MailContent>());
        mHost.StartCoroutine(ResourceMgr.LoadResBundle(resNameList, delegate ()
        {
            UI_MailContent ui = UIFactory.CreateGetUI<UI_MailContent>(null, false);
            string tempContent = string.Empty;
            // When fightBean or caijiBean is set, text is produced only for type2 equal to 23; any
            // other type2 leaves tempContent empty.
            if (info.fightBean!=null ||info.caijiBean!=null)
            {
                if(info.type2 == 23)
                {
                    string atkerLeader = string.Empty;
                    // A leader line is added only when leaderId is positive. For example, star 3
                    // gives the hero name, a space, "☆☆☆" and a newline, placed before the team
                    // name.
                    if (info.fightBean.atk.leaderId > 0)
                    {
                        HerosDB atkLeadheroDb = GameLocalData.GetHerosDBByID(info.fightBean.atk.leaderId);
                        string star = string.Empty;
                        for (int i = 0; i < info.fightBean.atk.star; i++)
                        {
                            star += "☆";
                        }
                        atkerLeader = atkLeadheroDb.Name + " " + star + "\n";
                    }
                    atkerLeader = atkerLeader + info.fightBean.atk.teamName;
                    // The attacker's name is followed by its coordinates and fills {0}; for
                    // example, name "A" at 10,20 gives "A (X:10,Y:20)". The leader and team text
                    // fills {1}.
                    tempContent += string.Format(GameLocalData.GetLocalText("fightreportstartatk"), info.fightBean.atk.name+" (X:"+ info.fightBean.atk.x + ",Y:" + info.fightBean.atk.y + ")", atkerLeader) + "\n";

                    string atkerBp = string.Empty;                                       
                    // Reads the attacker's units from the first round only, so round must hold at
                    // least one entry. Each unit renders as its localized name plus its count in
                    // parentheses, comma separated, with no comma after the last.
                    for (int i = 0; i < info.fightBean.round[0].atklast.Count; i++)
                    {
                        atkerBp = atkerBp + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.fightBean.round[0].atklast[i].id).Name) +"("+info.fightBean.round[0].atklast[i].c+")";
                        if (i != info.fightBean.round[0].atklast.Count - 1)
                        {
                            atkerBp += ",";
                        }
                    }
                    tempContent += atkerBp + "\n\n";

                    //是开采
                    tempContent +=GameLocalData.GetLocalText("23typeReport") + "\n";

                    string winner = string.Empty;
                    // A winCamp of 1 names the attacker as winner; every other value names the
                    // defender.
                    if (info.fightBean.res.winCamp == 1)
                    {
                        winner = (GameLocalData.GetLocalText("atker"));
                    }
                    else
                    {
                        winner = (GameLocalData.GetLocalText("defer"));
                    }
                    string recoverRes = string.Empty;
                    // Builds one comma-separated line of recovered resources, then goods, then
                    // ships. The first goods entry and the first ship entry each start with a
                    // comma so that they continue the list before them. For example, one resource
                    // and one good give "R(5),G(2)".
                    for (int i = 0; i < info.fightBean.res.luoduo.Count; i++)
                    {
                        recoverRes = recoverRes + GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.fightBean.res.luoduo[i].type).Name) + "(" + info.fightBean.res.luoduo[i].value + ")";
                        if (i != info.fightBean.res.luoduo.Count - 1)
                        {
                            recoverRes += ",";
                        }
                    }
                    for (int i = 0; i < info.fightBean.res.goods.Count; i++)
                    {
                        if(i==0)
                        {
                            recoverRes += ",";
                        }
                        recoverRes = recoverRes + GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(info.fightBean.res.goods[i].type).Name) + "(" + info.fightBean.res.goods[i].value + ")";
                        if (i != info.fightBean.res.goods.Count - 1)
                        {
                            recoverRes += ",";
                        }
                    }
                    for (int i = 0; i < info.fightBean.res.ships.Count; i++)
                    {
                        if (i == 0)
                        {
                            recoverRes += ",";
                        }
                        recoverRes = recoverRes + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.fightBean.res.ships[i].type).Name) + "(" + info.fightBean.res.ships[i].value + ")";
                        if (i != info.fightBean.res.ships.Count - 1)
                        {
                            recoverRes += ",";
                        }
                    }
                    // The attacker's kill count as text; a res.type of 1 appends the localized
                    // killAll note in parentheses.
                    string atkKill = info.fightBean.res.atkkill + string.Empty;
                    if (info.fightBean.res.type == 1)
                    {
                        atkKill = atkKill+ "("+GameLocalData.GetLocalText("killAll")+")";
                    }
                    // Placeholders in order: winner, recovered list, attacker kills, attacker
                    // losses, two literal "0" values, then the atkhf and defhf values.
                    tempContent += string.Format(GameLocalData.GetLocalText("fightreportresult1"), winner, recoverRes, atkKill, info.fightBean.res.atkdead,"0","0", info.fightBean.res.atkhf, info.fightBean.res.defhf);

                    if (info.type == 2)
                    {
                        tempContent += "\n";
                        if (info.type2 == 4)
                        {
                            tempContent += string.Format(GameLocalData.GetLocalText("fight_zhanling_1_3"), info.fightBean.x, info.fightBean.y);
                        }
                        else
                        {
                            tempContent += GameLocalData.GetLocalText("fight_zhanling_2_3");                           
                        }
                    }

                }               
            }
            else if (info.yunshuBean != null)
            {
                // Transport report: every resource entry is followed by a comma so the material
                // entries continue on the same line. Materials are comma separated, with no comma
                // after the last.
                string resStr = string.Empty;
                for (int i=0;i< info.yunshuBean.res.Count;i++)
                {
                    resStr += GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.yunshuBean.res[i].id).Name) + "(" + info.yunshuBean.res[i].value + ")";
                    resStr += ",";                   
                }
                for (int i = 0; i < info.yunshuBean.cailiao.Count; i++)
                {
                    resStr += GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(info.yunshuBean.cailiao[i].id).Name) + "(" + info.yunshuBean.cailiao[i].value + ")";
                    if (i != info.yunshuBean.cailiao.Count - 1)
                    {
                        resStr += ",";
                    }
                }
                // A type2 of 4 chooses the transportSuc1 template and any other value chooses
                // transportSuc2. Both receive the sender name, x, y and the goods line.
                if(info.type2== 4)
                {
                    tempContent += string.Format(GameLocalData.GetLocalText("transportSuc1"), info.yunshuBean.name, info.yunshuBean.x, info.yunshuBean.y, resStr);
                }
                else
                {
                    tempContent += string.Format(GameLocalData.GetLocalText("transportSuc2"), info.yunshuBean.name, info.yunshuBean.x, info.yunshuBean.y, resStr);

                }
            }
            else if(info.spyBean!=null)
            {
                // Spy report. A spyBean.type of 1 renders a named target whose detail grows
                // through nested spy-level gates; any other type renders an empty-island target
                // with its own gates.
                if (info.spyBean.type == 1)
                {
                    tempContent += string.Format(GameLocalData.GetLocalText("fightreportspytarget"), info.spyBean.name, info.spyBean.x, info.spyBean.y);
                    tempContent += "\n";
                    string shangkaoResStr = string.Empty;
                    
                    // Each resource value may itself be a bracketed localization key. Only "[" is
                    // checked before both brackets are stripped and the key is localized;
                    // otherwise the raw value is shown.
                    for (int i = 0; i < info.spyBean.res.Count; i++)
                    {
                        string temp = string.Empty;
                        if (info.spyBean.res[i].value.Contains("["))
                        {                         
                            temp = info.spyBean.res[i].value.Replace("[", string.Empty);
                            temp=temp.Replace("]", string.Empty);
                            temp = GameLocalData.GetLocalText(temp);
                        }
                        else
                        {
                            temp = info.spyBean.res[i].value;
                        }
                        // From Level3 up the value appears in parentheses after the resource name;
                        // below that it is appended directly, for example "Name(100)" versus
                        // "Name100".
                        if (info.spyBean.lv >= (int)RealSpyLevel.Level3)
                        {
                            shangkaoResStr += GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.spyBean.res[i].type).Name) + "("+ temp + ")";
                        }
                        else
                        {
                            shangkaoResStr = shangkaoResStr + GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.spyBean.res[i].type).Name) + temp;
                        }
                        if (i != info.spyBean.res.Count - 1)
                        {
                            shangkaoResStr += ",";
                        }
                    }                    
                    shangkaoResStr += "\n\n";
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level3)
                    {
                        shangkaoResStr += string.Format(GameLocalData.GetLocalText("fightreportspyres"), info.spyBean.wz, info.spyBean.lj);
                    }
                    else
                    {
                        shangkaoResStr += string.Format(GameLocalData.GetLocalText("fightreportspyres"), info.spyBean.wz, info.spyBean.lj);
                    }
                    shangkaoResStr+="\n\n";
                    tempContent += (shangkaoResStr);
                    // Everything below needs at least Level2. Level4 unlocks the fleet and
                    // building sections: Level6 adds the main formation and, within that, Level12
                    // adds the ship list, while Level9 adds the second formation. The building
                    // score line needs only Level2, and the tech score needs Level15.
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level2)
                    {
                        if (info.spyBean.lv >= (int)RealSpyLevel.Level4)
                        {
                            if (info.spyBean.lv >= (int)RealSpyLevel.Level6)
                            {
                                //阵型
                                string bpStr = string.Empty;
                                // One line per fleet in tm1: the fleet label and name, then,
                                // inside parentheses, one of three things. At Level30 it is the
                                // leader and full unit list, at Level19 the fleet size text, and
                                // otherwise the localized NotClear text. Lines are separated by
                                // newlines.
                                for(int i=0;i< info.spyBean.tm1.Count; i++)
                                {
                                    bpStr = bpStr + GameLocalData.GetLocalText("FleetName") + " " + info.spyBean.tm1[i].nm + "(";
                                    if (info.spyBean.lv >= (int)RealSpyLevel.Level30)
                                    {
                                        if (info.spyBean.tm1[i].cz > 0)
                                        {
                                            // The leader appears only when cz is a positive hero
                                            // id. Name and star are passed together as the single
                                            // teamLeader argument, with a trailing comma before
                                            // the units.
                                            bpStr += string.Format(GameLocalData.GetLocalText("teamLeader"), GameLocalData.GetLocalText(GameLocalData.GetHerosDBByID(info.spyBean.tm1[i].cz).Name) + " " + info.spyBean.tm1[i].star + ",");
                                        }
                                        for (int j=0;j< info.spyBean.tm1[i].l1.Count; j++)
                                        {
                                            bpStr = bpStr + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.spyBean.tm1[i].l1[j].id).Name) + "(" + info.spyBean.tm1[i].l1[j].c + ")";
                                            if (j != info.spyBean.tm1[i].l1.Count - 1)
                                            {
                                                bpStr = bpStr + ",";
                                            }
                                        }
                                    }
                                    else if(info.spyBean.lv >= (int)RealSpyLevel.Level19)
                                    {
                                        string tidyc = string.Empty;
                                        // The size value c may be a bracketed localization key,
                                        // which is resolved the same way as the resource values.
                                        if (info.spyBean.tm1[i].c.Contains("[")){
                                            tidyc = info.spyBean.tm1[i].c.Replace("[", string.Empty);                                         
                                            tidyc=tidyc.Replace("]", string.Empty);
                                            tidyc = GameLocalData.GetLocalText(tidyc);
                                        }
                                        else
                                        {
                                            tidyc = info.spyBean.tm1[i].c;
                                        }
                                        bpStr += (string.Format(GameLocalData.GetLocalText("teamNum"), tidyc));
                                    }
                                    else
                                    {
                                        bpStr += (string.Format(GameLocalData.GetLocalText("teamNum"), GameLocalData.GetLocalText("NotClear")));
                                    }
                                    bpStr += ")";
                                    if(i != info.spyBean.tm1.Count - 1)
                                    {
                                        bpStr += "\n";
                                    }
                                }
                                // An empty tm1 leaves bpStr empty, and the section then shows the
                                // localized None text instead.
                                if (bpStr != string.Empty)
                                {
                                    tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyteam"), bpStr));
                                }
                                else
                                {
                                    tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyteam"), GameLocalData.GetLocalText("None")));
                                }
                                tempContent += ("\n\n");

                                if (info.spyBean.lv >= (int)RealSpyLevel.Level12)
                                {
                                    string fleetStr = string.Empty;
                                    // Visible ships as localized unit name plus count, comma
                                    // separated; an empty list falls back to None.
                                    for (int i = 0; i < info.spyBean.us.Count; i++)
                                    {
                                        fleetStr = fleetStr + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.spyBean.us[i].id).Name) + "(" + info.spyBean.us[i].c + ")";
                                        if (i != info.spyBean.us.Count - 1)
                                        {
                                            fleetStr = fleetStr + ",";
                                        }
                                    }
                                    if (fleetStr != string.Empty)
                                    {
                                        tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyship"), fleetStr));
                                    }
                                    else
                                    {
                                        tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyship"), GameLocalData.GetLocalText("None")));
                                    }
                                    tempContent += ("\n\n");
                                }
                            }                        
                            // Second formation, built from tm2 the same way as tm1, but with
                            // Level24 as the threshold for the size text.
                            if (info.spyBean.lv >= (int)RealSpyLevel.Level9)
                            {
                                //兴奋阵型
                                string bpStr = string.Empty;
                                for (int i = 0; i < info.spyBean.tm2.Count; i++)
                                {
                                    bpStr = bpStr + GameLocalData.GetLocalText("FleetName") + info.spyBean.tm2[i].nm + "(";
                                    if (info.spyBean.lv >= (int)RealSpyLevel.Level30)
                                    {
                                        if (info.spyBean.tm2[i].cz > 0)
                                        {
                                            bpStr += string.Format(GameLocalData.GetLocalText("teamLeader"), GameLocalData.GetLocalText(GameLocalData.GetHerosDBByID(info.spyBean.tm2[i].cz).Name) + " " + info.spyBean.tm2[i].star + ",");
                                        }
                                        for (int j = 0; j < info.spyBean.tm2[i].l1.Count; j++)
                                        {
                                            bpStr = bpStr + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.spyBean.tm2[i].l1[j].id).Name) + "(" + info.spyBean.tm2[i].l1[j].c + ")";
                                            if (j != info.spyBean.tm2[i].l1.Count - 1)
                                            {
                                                bpStr = bpStr + ",";
                                            }
                                        }
                                    }
                                    else if (info.spyBean.lv >= (int)RealSpyLevel.Level24)
                                    {
                                        string tidyc = string.Empty;
                                        if (info.spyBean.tm2[i].c.Contains("["))
                                        {
                                            tidyc = info.spyBean.tm2[i].c.Replace("[", string.Empty);
                                            tidyc = tidyc.Replace("]", string.Empty);
                                            tidyc = GameLocalData.GetLocalText(tidyc);
                                        }
                                        else
                                        {
                                            tidyc = info.spyBean.tm2[i].c;
                                        }
                                        bpStr += (string.Format(GameLocalData.GetLocalText("teamNum"), tidyc));
                                    }
                                    else
                                    {
                                        bpStr += (string.Format(GameLocalData.GetLocalText("teamNum"), GameLocalData.GetLocalText("NotClear")));
                                    }
                                    bpStr += ")";
                                    if (i != info.spyBean.tm2.Count - 1)
                                    {
                                        bpStr += "\n";
                                    }
                                }
                                if (bpStr != string.Empty)
                                {
                                    tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyxf"), bpStr));
                                }
                                else
                                {
                                    tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyxf"), GameLocalData.GetLocalText("None")));
                                }
                                tempContent += ("\n\n");
                            }
                            string buidStr = string.Empty;
                            // Buildings from bds, looked up by building id and shown with their c
                            // value; an empty list shows None.
                            for (int i = 0; i < info.spyBean.bds.Count; i++)
                            {
                                buidStr = buidStr + GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.spyBean.bds[i].id).name) + "(" + info.spyBean.bds[i].c + ")";
                                if (i != info.spyBean.bds.Count - 1)
                                {
                                    buidStr = buidStr + ",";
                                }
                            }
                            if (buidStr != string.Empty)
                            {
                                tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyfybuild"), buidStr));
                            }
                            else
                            {
                                tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyfybuild"), GameLocalData.GetLocalText("None")));
                            }
                            tempContent += ("\n");
                        }
                       
                        // The building score line is shown at every spy level from Level2 up,
                        // whether or not Level4 is reached.
                        tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspybuild"), info.spyBean.bdScore));
                        tempContent += ("\n");
                        if (info.spyBean.lv >= (int)RealSpyLevel.Level15)
                        {
                            tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspytech"), info.spyBean.kjScore));
                            tempContent += ("\n");
                        }
                    }
                }
                else
                {
                    // Empty-island target: the localized emptyisland text takes the place of the
                    // name, and the coordinates still come from spyBean.
                    tempContent += string.Format(GameLocalData.GetLocalText("fightreportspytarget"), GameLocalData.GetLocalText("emptyisland"), info.spyBean.x, info.spyBean.y);
                    tempContent += ("\n");

                    string shangkaoResStr = string.Empty;
                    for (int i = 0; i < info.spyBean.res.Count; i++)
                    {
                        string temp =string.Empty;
                        if (info.spyBean.res[i].value.Contains("["))
                        {
                            temp = info.spyBean.res[i].value.Replace("[", string.Empty);
                            temp = temp.Replace("]", string.Empty);
                            temp = GameLocalData.GetLocalText(temp);
                        }
                        else
                        {
                            temp = info.spyBean.res[i].value;
                        }
                        if (info.spyBean.lv >= (int)RealSpyLevel.Level3)
                        {
                            shangkaoResStr += GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.spyBean.res[i].type).Name) + "(" + temp + ")";
                        }
                        else
                        {
                            shangkaoResStr = shangkaoResStr + GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.spyBean.res[i].type).Name) + temp;
                        }
                        if (i != info.spyBean.res.Count - 1)
                        {
                            shangkaoResStr += ",";
                        }
                    }
                    shangkaoResStr += ("\n\n");
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level3)
                    {
                        shangkaoResStr += string.Format(GameLocalData.GetLocalText("fightreportspyres"), info.spyBean.wz, info.spyBean.lj);
                    }
                    else
                    {
                        shangkaoResStr += string.Format(GameLocalData.GetLocalText("fightreportspyres"), info.spyBean.wz, info.spyBean.lj);
                    }
                    shangkaoResStr += ("\n\n");
                    tempContent += (shangkaoResStr);
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level6)
                    {
                        //阵型          
                        string bpStr = string.Empty;
                        // From Level6 the island's formation always includes the leader and the
                        // full unit list. There are no Level30 or size-text tiers here, unlike the
                        // named-target path.
                        for (int i = 0; i < info.spyBean.tm1.Count; i++)
                        {
                            bpStr = bpStr + GameLocalData.GetLocalText("FleetName") + info.spyBean.tm1[i].nm + "(";
                            if (info.spyBean.tm1[i].cz > 0)
                            {
                                bpStr += string.Format(GameLocalData.GetLocalText("teamLeader"), GameLocalData.GetLocalText(GameLocalData.GetHerosDBByID(info.spyBean.tm1[i].cz).Name) + " " + info.spyBean.tm1[i].star + ",");
                            }
                            for (int j = 0; j < info.spyBean.tm1[i].l1.Count; j++)
                            {
                                bpStr = bpStr + GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.spyBean.tm1[i].l1[j].id).Name) + "(" + info.spyBean.tm1[i].l1[j].c + ")";
                                if (j != info.spyBean.tm1[i].l1.Count - 1)
                                {
                                    bpStr = bpStr + ",";
                                }
                            }
                            bpStr += ")";
                            if (i != info.spyBean.tm1.Count - 1)
                            {
                                bpStr += "\n";
                            }
                        }
                        if (bpStr != string.Empty)
                        {
                            tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyteam"), bpStr));
                        }
                        else
                        {
                            tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyteam"), GameLocalData.GetLocalText("None")));
                        }
                        tempContent += ("\n\n");
                        string buidStr = string.Empty;
                        for (int i = 0; i < info.spyBean.bds.Count; i++)
                        {
                            buidStr = buidStr + GameLocalData.GetLocalText(GameLocalData.GetBuildingDBByBID(info.spyBean.bds[i].id).name) + "(" + info.spyBean.bds[i].c + ")";
                            if (i != info.spyBean.bds.Count - 1)
                            {
                                buidStr = buidStr + ",";
                            }
                        }
                        if (buidStr != string.Empty)
                        {
                            tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyfybuild"), buidStr));
                        }
                        else
                        {
                            tempContent += (string.Format(GameLocalData.GetLocalText("fightreportspyfybuild"), GameLocalData.GetLocalText("None")));
                        }
                        tempContent += ("\n\n");
                    }
                    // The remaining island facts are independent gates: air pressure from Level9,
                    // territory from Level12 and geology from Level18.
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level9)
                    {
                        tempContent += string.Format(GameLocalData.GetLocalText("UIMain_airPressure"), info.spyBean.qiya);
                        tempContent += ("\n");
                    }
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level12)
                    {
                        tempContent += string.Format(GameLocalData.GetLocalText("UIMain_territory"), info.spyBean.area);
                        tempContent += ("\n");
                    }
                    if (info.spyBean.lv >= (int)RealSpyLevel.Level18)
                    {
                        // dizhi is always treated as a bracketed key: both brackets are stripped
                        // and the rest is localized without any check.
                        string tempType = info.spyBean.dizhi.Replace("[", string.Empty);
                        tempType= tempType.Replace("]", string.Empty);
                        tempContent += string.Format(GameLocalData.GetLocalText("UIMain_geology"), GameLocalData.GetLocalText(tempType));
                        tempContent += ("\n");
                    }
                }
            }
            else
            {
                // Generic report path. For type 10 with type2 1, the parameter list is rebuilt
                // from tsBean, replacing whatever normalBean.param held. The order is team name,
                // name, x, y, duration and goods line, so the template receives six arguments.
                if (info.type == 10 && info.type2 == 1)
                {
                    info.normalBean.param = new List<string>();
                    info.normalBean.param.Add(info.tsBean.teamName);
                    info.normalBean.param.Add(info.tsBean.name);
                    info.normalBean.param.Add(info.tsBean.x.ToString());
                    info.normalBean.param.Add(info.tsBean.y.ToString());

                    string timeShijianStr = string.Empty;
                    // Durations under a minute use the localized Sceond template. Otherwise the
                    // format is mm:ss under an hour, hh:mm:ss under a day, and a day count with
                    // "d" beyond that. For example, 75 gives "01:15", 3725 gives "01:02:05" and
                    // 90061 gives "1d01:01:01".
                    if (info.tsBean.seconds < 60)
                    {
                        timeShijianStr = string.Format(GameLocalData.GetLocalText("Sceond"), info.tsBean.seconds);
                    }
                    else if (info.tsBean.seconds < 3600)
                    {
                        int min = info.tsBean.seconds / 60;
                        timeShijianStr = min.ToString("00") + ":" + (info.tsBean.seconds % 60).ToString("00");
                    }
                    else if (info.tsBean.seconds < 86400)
                    {
                        timeShijianStr = (info.tsBean.seconds / 3600).ToString("00") + ":" + ((info.tsBean.seconds / 60) % 60).ToString("00") + ":" + (info.tsBean.seconds % 60).ToString("00");
                    }
                    else
                    {
                        timeShijianStr = (info.tsBean.seconds / 86400) + "d" + ((info.tsBean.seconds / 3600) % 24).ToString("00") + ":" + ((info.tsBean.seconds / 60) % 60).ToString("00") + ":" + (info.tsBean.seconds % 60).ToString("00");
                    }

                    info.normalBean.param.Add(timeShijianStr);//要传时间
                    string resStr = string.Empty;
                    // Resources, goods and ships are each comma separated within their own group,
                    // and no separator is added between groups.
                    for (int i = 0; i < info.tsBean.res.Count; i++)
                    {
                        resStr += GameLocalData.GetLocalText(GameLocalData.GetTypedefDBByID(info.tsBean.res[i].id).Name) + "(" + info.tsBean.res[i].value + ")";
                        if (i != info.tsBean.res.Count - 1)
                        {
                            resStr += ",";
                        }
                    }
                    for (int i = 0; i < info.tsBean.goods.Count; i++)
                    {
                        resStr += GameLocalData.GetLocalText(GameLocalData.GetItemDBByID(info.tsBean.goods[i].id).Name) + "(" + info.tsBean.goods[i].value + ")";
                        if (i != info.tsBean.goods.Count - 1)
                        {
                            resStr += ",";
                        }
                    }
                    for (int i = 0; i < info.tsBean.ships.Count; i++)
                    {
                        resStr += GameLocalData.GetLocalText(GameLocalData.GetUnitsDBByID(info.tsBean.ships[i].id).Name) + "(" + info.tsBean.ships[i].value + ")";
                        if (i != info.tsBean.ships.Count - 1)
                        {
                            resStr += ",";
                        }
                    }
                    info.normalBean.param.Add(resStr);//要传资源
                }
                else if(info.type == 1 &&  info.type2 == 1)
                {
                    string temp = string.Empty;
                    // For type 1 with type2 1, the fifth parameter must hold a whole number of
                    // seconds, so param needs at least five entries. The value is parsed, and a
                    // non-numeric value makes int.Parse throw. It is then formatted as a duration
                    // with the same tiers as above.
                    if (int.Parse(info.normalBean.param[4]) < 60)
                    {
                        temp = string.Format(GameLocalData.GetLocalText("Sceond"), int.Parse(info.normalBean.param[4]));
                    }
                    else if (int.Parse(info.normalBean.param[4]) < 3600)
                    {
                        int min = int.Parse(info.normalBean.param[4]) / 60;
                        temp = min.ToString("00") + ":" + (int.Parse(info.normalBean.param[4]) % 60).ToString("00");
                    }
                    else if (int.Parse(info.normalBean.param[4]) < 86400)
                    {
                        temp = (int.Parse(info.normalBean.param[4]) / 3600).ToString("00") + ":" + ((int.Parse(info.normalBean.param[4]) / 60) % 60).ToString("00") + ":" + (int.Parse(info.normalBean.param[4]) % 60).ToString("00");
                    }
                    else
                    {
                        temp = (int.Parse(info.normalBean.param[4]) / 86400) + "d" + ((int.Parse(info.normalBean.param[4]) / 3600) % 24).ToString("00") + ":" + ((int.Parse(info.normalBean.param[4]) / 60) % 60).ToString("00") + ":" + (int.Parse(info.normalBean.param[4]) % 60).ToString("00");
                    }

                    // The formatted text is written back in place, so the later bracket pass and
                    // string.Format see the duration rather than the raw seconds.
                    info.normalBean.param[4] = temp;
                }
                // Only a non-empty caller template is formatted; with an empty or null content the
                // report body stays empty.
                if (content != string.Empty && content != null)
                {
                    for (int i = 0; i < info.normalBean.param.Count; i++)
                    {
                        // Bracketed parameters are localized in place, exactly as for regular
                        // mails, before being passed as format arguments.
                        if (info.normalBean.param[i].Contains("[") && info.normalBean.param[i].Contains("]"))
                        {                           
                            info.normalBean.param[i] = info.normalBean.param[i].Replace("[", string.Empty);
                            info.normalBean.param[i] = info.normalBean.param[i].Replace("]", string.Empty);
                            info.normalBean.param[i] = GameLocalData.GetLocalText(info.normalBean.param[i]);
                        }
                    }
                    tempContent = (string.Format(content, info.normalBean.param.ToArray()));
                }
            }
            // Reports pass no resources or rewards, so Init takes the text-only layout and hides
            // the collect button. reportid serves as the data id.
            ui.Init(MailContentData.CreateData(info.reportid, time, _title, tempContent, null, null, false));
            if (callback != null)
            {
                callback();
            }
        }, true));
    }
    

    /// <summary>
    /// Runs on instantiation. It fits the panel to the screen, adds a shade behind it, wires the
    /// collect and back buttons, fixes the body scroll view to vertical movement and plays the
    /// pop-up.
    /// </summary>
    void Awake()
    {
        UICommon.ScreenAutoFit(this.gameObject, true);
        UIFactory.GrayShade(-1, this.gameObject, 0.7f);
        //添加监听领取按钮                
        UIEventListener.Get(transform.Find("youjian/shouqu/shouqu").gameObject).onClick = delegate (GameObject _obj)
        {
            // The request is keyed by the id stored in Init. Because the coroutine is started on
            // this component, Unity stops it if the panel is destroyed before it finishes.
            StartCoroutine(NetCmd.GetAttch(m_Data.id,delegate() {
                // The button is disabled three ways: its script, its visual state and its
                // collider. This makes it both look disabled and stop receiving clicks.
                transform.Find("youjian/shouqu/shouqu").GetComponent<UIButton>().enabled = false;
                transform.Find("youjian/shouqu/shouqu").GetComponent<UIButton>().state= UIButtonColor.State.Disabled;
                transform.Find("youjian/shouqu/shouqu").GetComponent<BoxCollider>().enabled=false;

                // Status 2 is the same value CreateMailContent reads as "attachment taken", so
                // reopening the mail shows it as collected. Ids not found in MailDic are looked up
                // in AllianceDic, and an id in neither dictionary makes the indexer throw a
                // KeyNotFoundException.
                if(PlayerData.MailDic.ContainsKey(m_Data.id))
                {
                    PlayerData.MailDic[m_Data.id].status = 2;
                    PlayerData.WriteMail2Local(PlayerData.MailDic[m_Data.id]);
                }
                else
                {
                    PlayerData.AllianceDic[m_Data.id].status = 2;
                    PlayerData.WriteAlliance2Local(PlayerData.AllianceDic[m_Data.id]);
                }
                
                //刷新底图信息
                UI_MailMain mailui = UIFactory.FindUI<UI_MailMain>();
                // The mail list is refreshed only if its panel is currently open.
                if(mailui!=null)
                {
                    mailui.SetMailGetAttch(m_Data.id);
                    mailui.RefreshMailList();
                }
            }));                       
        };
        //返回按钮
        UIEventListener.Get(transform.Find("youjian/fanhui").gameObject).onClick = delegate (GameObject _obj)
        {                    
            // Closes this panel through UIFactory.
            UIFactory.DestroyUI<UI_MailContent>();
        };
        // Scroll direction is set in code, whatever the prefab holds.
        transform.Find("youjian/sc2/ScrollView").GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        UITool.UIPopUp(this.gameObject);
    }

    // Use this for initialization
    void Start()
    {
        // The device back key closes this panel through a single shared static slot, so whichever
        // UI set it last receives the key.
        UIFactory.BackKeyCallback = delegate(){
            UIFactory.DestroyUI<UI_MailContent>();
        };
    }

    void OnDestroy()
    {
        // Clears the shared callback so the back key no longer targets this destroyed panel.
        UIFactory.BackKeyCallback = null;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    ///  初始化
    /// </summary>
    void Init(MailContentData data)
    {

        // Chooses the attachment layout when either resources or rewards are present, since &&
        // binds tighter than ||. That layout reads both collections without null checks, which
        // CreateMailContent satisfies by always supplying both. Otherwise the text-only layout
        // hides the collect button, the attachments and sc2, and uses sc1.
        if (data.resDic!=null && data.resDic.Count>0 || data.rewardList != null  && data.rewardList.Count>0)
        {
            transform.Find("youjian/sc1").gameObject.SetActive(false);
            // Top pivot, left alignment and ResizeHeight let the label grow downward with its
            // text, so the scroll view can scroll long bodies.
            transform.Find("youjian/sc2/ScrollView/content2").GetComponent<UILabel>().pivot = UIWidget.Pivot.Top;
            transform.Find("youjian/sc2/ScrollView/content2").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
            transform.Find("youjian/sc2/ScrollView/content2").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            transform.Find("youjian/sc2/ScrollView/content2").GetComponent<UILabel>().text = data.content;
            List<int> keylist = new List<int>(data.resDic.Keys);
            // Four fixed slots: ziyuan1-4 show counts and zijin1-4 show icons. Slot i shows the
            // amount of the i-th key as "x" plus the count, and unused slots are hidden; for
            // example, two resources hide slots 3 and 4.
            for (int i=0;i<4;i++)
            {
                if(i<keylist.Count)
                {
                    transform.Find("youjian/fujian/ziyuan" + (i + 1)).GetComponent<UILabel>().text = "x"+data.resDic[keylist[i]];
                    UITool.ChangeSprIcon(transform.Find("youjian/fujian/zijin" + (i + 1)).GetComponent<UISprite>(),keylist[i]);                  
                }
                else
                {
                    transform.Find("youjian/fujian/ziyuan" + (i + 1)).gameObject.SetActive(false);
                    transform.Find("youjian/fujian/zijin" + (i + 1)).gameObject.SetActive(false);
                }
            }
            if (data.rewardList.Count > 0)
            {                         
                GameObject icon = transform.Find("youjian/fujian/sc/ScrollView/icon").gameObject;
                // The template is hidden and only its clones are shown; it stays in place as the
                // source for Instantiate.
                icon.SetActive(false);
                // Spacing comes from the template icon and the ipos1 marker. With the icon at x 0
                // and ipos1 at x 120, reward i is placed at 120 times i, so the third reward lands
                // at 240.
                Vector3 nn = transform.Find("youjian/fujian/sc/ScrollView/ipos1").localPosition;
                float distance = nn.x - icon.transform.localPosition.x;
                for (int i = 0; i < data.rewardList.Count; i++)
                {
                    GameObject go = Instantiate(icon) as GameObject;
                    // Parenting each clone under the template's parent keeps it in the same scroll
                    // view; the scale is reset to 1 after reparenting.
                    go.transform.parent = icon.transform.parent;
                    go.transform.localScale = new Vector3(1, 1, 1);
                    go.transform.localPosition = icon.transform.localPosition + new Vector3(distance * i, 0, 0);
                    go.SetActive(true);
                    UITool.ChangeSprIcon(go.transform.Find("icon").GetComponent<UISprite>(), data.rewardList[i].icon);
                    go.transform.Find("10").GetComponent<UILabel>().text = "x"+data.rewardList[i].cnt;
                }
            }
            else
            {
                // With no rewards, the whole reward scroll area is hidden.
                this.transform.Find("youjian/fujian/sc").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.Find("youjian/shouqu").gameObject.SetActive(false);
            transform.Find("youjian/fujian").gameObject.SetActive(false);
            transform.Find("youjian/sc2").gameObject.SetActive(false);
            transform.Find("youjian/sc1/ScrollView/content1").GetComponent<UILabel>().pivot = UIWidget.Pivot.Top;
            transform.Find("youjian/sc1/ScrollView/content1").GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
            transform.Find("youjian/sc1/ScrollView/content1").GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
            transform.Find("youjian/sc1/ScrollView/content1").GetComponent<UILabel>().text = data.content;
        }

        // Title and formatted send time are set in both layouts.
        transform.Find("youjian/youjianbiaot").GetComponent<UILabel>().text = data.name;
        transform.Find("youjian/fubiao").GetComponent<UILabel>().text = TimeTools.GetTime2(data.time);
        // An attachment that has already been collected disables the collect button the same three
        // ways as the click handler, and its label is replaced with the localized HasGetReward
        // text.
        if (data.isgetAtt == true)
        {
            transform.Find("youjian/shouqu/shouqu").GetComponent<UIButton>().enabled = false;
            transform.Find("youjian/shouqu/shouqu").GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
            transform.Find("youjian/shouqu/shouqu").GetComponent<BoxCollider>().enabled = false;
            transform.Find("youjian/shouqu/shouqu1").GetComponent<UILabel>().text =GameLocalData.GetLocalText("HasGetReward");
        }
        // Stored last, so m_Data is set only after the panel has been filled.
        m_Data = data;      
    }



}
