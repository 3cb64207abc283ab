using UnityEngine;

/// <summary>
/// Plain class, not a MonoBehaviour, so it is built with new and every count starts at zero.
/// </summary>
public class MainPopData
{  
    //본부 자원 상황 팝업
    public long oreCurCnt; //광물 현재 생산량
    public long gasCurCnt; //가스 현재 생산량
    public long oilCurCnt; //오일 현재 생산량
    public long oreMaxCnt; //광물 최대 생산량
    public long gasMaxCnt; //가스 최대 생산량
    public long oilMaxCnt; //오일 최대 생산량

    public long cursaleCnt; //현재 판매량

    //재화
    public long oreCnt;
    public long gasCnt;
    public long oilCnt;
    public long cashCnt;

    public long diamond; //다이아몬드

    //시장
    public long saleTime; //판매시간
    public long saleCnt; //판매갯수
    public long saleMaxCnt; //최대 판매량
}
