using UnityEngine;
using System.Collections.Generic;

public class CaptainDetail_Data
{
    public string name;
    public string des;
}


public class UI_CaptainDetail : MonoBehaviour
{
    void Awake()
    {
        // Fits the panel to the screen before adding the gray shade behind it.
        UICommon.ScreenAutoFit(gameObject);
        UIFactory.GrayShade(-1, gameObject, 0.7f);
    }

    void Start()
    {

    }

    void Update()
    {

    }
}


public class CpLvUpItem
{
    public int id;//物品ID
    public int icon;//物品图标
    public int num;//物品数量
    public int addexp;//被吃掉增加的经验值
}

public class CpSkillData
{
    public int skillid;//猎头技能ID
    public int unlockQuality;//解锁品质
    public string name;//技能名
    public int lv;//技能等级
    public int icon;//技能图标
    public int cost1;//消耗资源数量
    public int cost2;//消耗资源数量
    public int type;//技能类型
    public string des;//技能描述
}

public class CaptainDetailData2
{
    public long id;//猎头ID iid
    public int tid;//猎头ID tid
    public int fightP;//战力
    public string name;//猎头名字
    public int star;//星级
    public int exp;//猎头已有经验
    public int addExp;//升级增加经验
    public int expAll;//升级需要总经验
    public int icon1;//猎头图标1
    public int icon2;//猎头图标2
    public int lv;//猎头等级
    public int quality;//猎头当前品质
    public int costItemUpQ;//品质需要消耗的卡牌
    public int costHeroUpQ;//品质需要消耗的猎头
    /// <summary>
    /// Keys are List instances, compared by reference, so a lookup only finds an entry when given
    /// the very list object used to add it. Two lists with equal contents are different keys.
    /// </summary>
    public Dictionary<List<string>, List<int>> addPropertyDict = new Dictionary<List<string>, List<int>>();//加成
    public List<CpSkillData> skillList = new List<CpSkillData>();
}

public class CaptainEnhanceData
{
    public List<CpLvUpItem> itemList = new List<CpLvUpItem>();
    public List<CaptainDetailData2> captainList = new List<CaptainDetailData2>();
}
