/*
 * Places and animates a pointing-finger tutorial hint on a target object. CreateArrow spawns the
 * "SE_shouzhi" effect under the target. Once it is ready, CreateArrow caches the effect's finger
 * and circle sprites, applies an optional "x|y" offset and a facing chosen from the record's
 * angle, and puts the whole hierarchy on layer 8. PlayBtnDragAnim waits until that callback has
 * cached the finger, then loops forever, showing a tap followed by a slide by a given offset, and
 * skips the demonstration while IsPlayAnim is false. GetFinger and GetCircle return null until
 * CreateArrow's callback has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_GameLvArrow : MonoBehaviour
{
    /// <summary>
    /// Values match the integer angle field of the arrow record; for each direction, the switch
    /// applies an x mirror, a z rotation, or both.
    /// </summary>
    public enum FingerDir
    {
        Top = 0,
        TopLeft = 1,
        Left = 2,
        BottomLeft = 3,
        Bottom = 4,               
        BottomRight = 5,      
        Right = 6,           
        TopRight = 7, 
    }
    GameObject m_LightCitcle;
    GameObject m_LightArrow;
    GameObject m_LightFinger;
    GameObject m_FingerArrow;
    Camera     m_GameCamera;
    public bool IsPlayAnim = true;
    static Vector3 m_FingerLastPos = new Vector3(0f,0f,0f);
    public static UI_GameLvArrow Create(GameObject obj)
    {
        return obj.AddComponent<UI_GameLvArrow>();
    }
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void CreateArrow(GameObject pointObj, GameCourseArrowDB arrowInfo)
    {
        UITool.CreateAnim(pointObj.transform, "SE_shouzhi", -1, () =>
        {
            m_LightCitcle = pointObj.transform.Find("SE_shouzhi/SE_shouzhi_ani1/sprite1").gameObject;
            m_LightFinger = pointObj.transform.Find("SE_shouzhi/SE_shouzhi_ani1/sprite").gameObject;
            string GetPos = arrowInfo.position;
            string[] Pos = GetPos.Split('|');
            // For example, "30|-20" shifts the effect by (30, -20, 0) from where it was created; a
            // value with no '|' leaves it in place.
            if (Pos.Length > 1)
            {
                pointObj.transform.Find("SE_shouzhi").localPosition += new Vector3(float.Parse(Pos[0]), float.Parse(Pos[1]), 0f);
            }
            // An angle outside 0 to 7 matches no case and leaves the default orientation.
            switch ((FingerDir)arrowInfo.angle)
            {
                case FingerDir.Top://上
                  
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, 30f));
                    break;
                case FingerDir.TopLeft://左上
                
                    pointObj.transform.Find("SE_shouzhi").localScale = new Vector3(-1f,1f,1f);
                    break;
                case FingerDir.Left://左
                   
                    pointObj.transform.Find("SE_shouzhi").localScale = new Vector3(-1f,1f,1f);
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, 30f));
                    break;
                case FingerDir.BottomLeft://左下
                   
                    pointObj.transform.Find("SE_shouzhi").localScale = new Vector3(-1f,1f,1f);
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, 70f));
                    break;
                case FingerDir.Bottom://下
                  
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, -110f));
                    break;
                case FingerDir.BottomRight://右下
                   
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, -90f));
                    break;
                case FingerDir.Right://右侧
                   
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, -30f));
                    break;
                case FingerDir.TopRight://右上
                   
                    pointObj.transform.Find("SE_shouzhi").localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                    break;
            }
            UICommon.SetLayerWithChild(pointObj, 8);
        });
    }
    public IEnumerator PlayBtnDragAnim(GameObject obj, Vector3 deltapos,float time)
    {
        // m_LightFinger is assigned only inside CreateArrow's callback, so this checks once per
        // frame until the effect exists.
        while (m_LightFinger == null)
        {
            yield return null;
        }
        // The finger sprite's grandparent is the root that gets moved; pos2 is its starting
        // position plus deltapos.
        Vector3 pos1 = m_LightFinger.transform.parent.parent.localPosition;
        Vector3 pos2 = m_LightFinger.transform.parent.parent.localPosition + deltapos;
        while (true)
        {
            if (IsPlayAnim)
            {
                // Each round snaps the root back onto obj, plays the tap animation for 0.5 s, then
                // stops the Animator before the slide.
                m_LightFinger.transform.parent.parent.position = obj.transform.position;
                m_LightFinger.SetActive(true);
                m_LightCitcle.SetActive(true);
                m_LightFinger.transform.parent.gameObject.GetComponent<Animator>().enabled = true;
                yield return new WaitForSeconds(0.5f);
                m_LightCitcle.SetActive(false);
                m_LightFinger.transform.parent.gameObject.GetComponent<Animator>().enabled = false;
                // The slide time is 0.5 s scaled by the share of x distance still left for the
                // animated parent. With pos1.x 0, pos2.x 200 and that parent at x 0, it is 0.5 s;
                // with the parent at x 100, it is 0.25 s.
                float SmallTime = 0.5f / (pos2.x - pos1.x) * (pos2.x - m_LightFinger.transform.parent.localPosition.x);
                iAction.AddAction(m_LightFinger.transform.parent.parent.gameObject, new ActionMoveTo(SmallTime, pos2));
                yield return new WaitForSeconds(SmallTime);
                m_LightFinger.SetActive(false);
                m_LightCitcle.SetActive(false);
            }
            // This wait runs every round, so while IsPlayAnim is false the loop checks again every
            // 0.1 s; the loop ends only when the coroutine is stopped.
            yield return new WaitForSeconds(0.1f);
        }
    }
    public GameObject GetFinger()
    {
        return m_LightFinger;
    }
    public GameObject GetCircle()
    {
        return m_LightCitcle;
    }
    void OnDestroy()
    {
    }
}
