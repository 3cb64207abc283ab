/*
 * Builds an endlessly scrolling backdrop from two layers, ground and cloud, each a 3×3 grid made
 * of one scene tile plus eight clones. Awake builds the ground grid, reads the tile size, then
 * starts the CreateCloud coroutine, which builds the cloud grid and randomly animates its cloud
 * sprites. SetGroundOffSet moves the two layer parents at different rates. Every frame Update
 * wraps any tile that has drifted more than one and a half tiles from its layer's start point to
 * the opposite side of the grid, so the grid keeps covering the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_MapSky : MonoBehaviour
{
    long				m_Ticks = 0 ;
    GameObject			m_Obj;
    float				m_Height ;
    float				m_Widht;
    /// <summary>
    /// Index 0 is the scene's own ground tile and indices 1 to 8 are its clones; Awake places each
    /// index in a fixed neighbour cell, so the list must hold nine entries before those assignments
    /// run.
    /// </summary>
    List<GameObject>	m_ObjList = new List<GameObject>();
    List<GameObject>	m_ObjCloudList = new List<GameObject>();
    /// <summary>
    /// Start point of the ground layer, the sum of the parent and tile local positions; Update
    /// measures wrapping against it.
    /// </summary>
    Vector3				m_GroundPos;
    Vector3             m_CloudPos;
    void Awake()
    {            
        m_Obj = transform.Find("ground/ground").gameObject;
        m_ObjList.Add(m_Obj);
        m_GroundPos = transform.Find("ground").localPosition + transform.Find("ground/ground").localPosition;
        for (int i = 0; i < 8; i++)
        {
            GameObject newObj_ = Object.Instantiate(m_Obj) as GameObject ;
            newObj_.transform.parent = m_Obj.transform.parent;
            newObj_.transform.localScale = new Vector3(1f, 1f, 1f);
            m_ObjList.Add(newObj_);
        }
        // The ground sprite size is the cell size for both grids: cloud tiles are also spaced and
        // wrapped by it.
        m_Height = m_Obj.GetComponent<UISprite>().height;
        m_Widht = m_Obj.GetComponent<UISprite>().width;
        // Clones sit one tile left, right, up, down and on the four diagonals of the original,
        // forming a grid three tiles wide and three tall.
        m_ObjList[1].transform.localPosition = m_Obj.transform.localPosition + new Vector3(-m_Widht, 0, 0);
        m_ObjList[2].transform.localPosition = m_Obj.transform.localPosition + new Vector3(m_Widht, 0, 0);
        m_ObjList[3].transform.localPosition = m_Obj.transform.localPosition + new Vector3(0, m_Height, 0);
        m_ObjList[4].transform.localPosition = m_Obj.transform.localPosition + new Vector3(0, -m_Height, 0);
        m_ObjList[5].transform.localPosition = m_Obj.transform.localPosition + new Vector3(-m_Widht, m_Height, 0);
        m_ObjList[6].transform.localPosition = m_Obj.transform.localPosition + new Vector3(-m_Widht, -m_Height, 0);
        m_ObjList[7].transform.localPosition = m_Obj.transform.localPosition + new Vector3(m_Widht, m_Height, 0);
        m_ObjList[8].transform.localPosition = m_Obj.transform.localPosition + new Vector3(m_Widht, -m_Height, 0);
        // StartCoroutine runs CreateCloud at once up to its first yield, so the tile size must
        // already be set at this point.
        StartCoroutine(CreateCloud());

    }

    void Start()
    {
    }

    /// <summary>
    /// Stays false until CreateCloud has placed every cloud tile, so Update never wraps a partly
    /// built cloud grid.
    /// </summary>
    bool isOverCreate = false ;
    void Update ()
    {
        for (int i = 0; i < m_ObjList.Count; i++) {
            // Example with height 100 and start point y 0: a tile whose combined y is -160 is
            // below -150, so it moves up 300 to 140. It stays inside the grid, which spans three
            // tiles.
            if (m_ObjList [i].transform.localPosition.y + transform.Find ("ground").localPosition.y < -m_Height * 1.5f + m_GroundPos.y) {
                m_ObjList [i].transform.localPosition += new Vector3 (0, m_Height * 3, 0);
            } else if (m_ObjList [i].transform.localPosition.y + transform.Find ("ground").localPosition.y > m_Height * 1.5f + m_GroundPos.y) {
                m_ObjList [i].transform.localPosition -= new Vector3 (0, m_Height * 3, 0);
            }
            if (m_ObjList [i].transform.localPosition.x + transform.Find ("ground").localPosition.x > m_Widht * 1.5f + m_GroundPos.x) {
                m_ObjList [i].transform.localPosition -= new Vector3 (m_Widht * 3, 0, 0);
            } else if (m_ObjList [i].transform.localPosition.x + transform.Find ("ground").localPosition.x < -m_Widht * 1.5f + m_GroundPos.x) {
                m_ObjList [i].transform.localPosition += new Vector3 (m_Widht * 3, 0, 0);
            }
        }

        // The cloud grid wraps by the same rule, measured against the cloud layer's start point.
        if (isOverCreate)
        {
            for (int i = 0; i < m_ObjCloudList.Count; i++)
            {
                if (m_ObjCloudList [i].transform.localPosition.y + transform.Find ("cloud").localPosition.y < -m_Height * 1.5f + m_CloudPos.y) {
                    m_ObjCloudList [i].transform.localPosition += new Vector3 (0, m_Height * 3, 0);
                } else if (m_ObjCloudList [i].transform.localPosition.y + transform.Find ("cloud").localPosition.y > m_Height * 1.5f + m_CloudPos.y) {
                    m_ObjCloudList [i].transform.localPosition -= new Vector3 (0, m_Height * 3, 0);
                }
                if (m_ObjCloudList [i].transform.localPosition.x + transform.Find ("cloud").localPosition.x > m_Widht * 1.5f + m_CloudPos.x) {
                    m_ObjCloudList [i].transform.localPosition -= new Vector3 (m_Widht * 3, 0, 0);
                } else if (m_ObjCloudList [i].transform.localPosition.x + transform.Find ("cloud").localPosition.x < -m_Widht * 1.5f + m_CloudPos.x) {
                    m_ObjCloudList [i].transform.localPosition += new Vector3 (m_Widht * 3, 0, 0);
                }
            }
        }
        m_Ticks ++;
    }	

    /// <summary>
    /// The cloud layer moves one third of the offset and the ground one fifteenth, so the clouds
    /// shift five times as far as the ground.
    /// </summary>
    public void SetGroundOffSet(Vector3 offset)
    {
        transform.Find("ground").localPosition += offset / 15;
        transform.Find("cloud").localPosition += offset / 3;
    }
    IEnumerator CreateCloud()
    {
        // Cleared first, so the cloud layer is not wrapped while this coroutine runs.
        isOverCreate = false;
        GameObject obj_ = transform.Find("cloud/cloud").gameObject;
        m_ObjCloudList.Add(obj_);
        m_CloudPos = transform.Find("cloud").localPosition + transform.Find("cloud/cloud").localPosition;
        for (int i = 0; i < 8; i++)
        {
            GameObject newObj_ = Object.Instantiate(obj_) as GameObject ;
            newObj_.transform.parent = obj_.transform.parent;
            newObj_.transform.localScale = new Vector3(1f, 1f, 1f);
            m_ObjCloudList.Add(newObj_);
            // Every clone starts with its 13 cloud sprites hidden. The loop below then decides
            // visibility for each tile, including the original.
            for (int j = 1; j <= 13; j++)
            {
                newObj_.transform.Find("cloud" + j).gameObject.SetActive(false);
            }
        }
        // These cloud positions are set around the parent's origin, not offset from the original
        // cloud tile.
        m_ObjCloudList[1].transform.localPosition = new Vector3(-m_Widht, 0, 0);
        m_ObjCloudList[2].transform.localPosition = new Vector3(m_Widht, 0, 0);
        m_ObjCloudList[3].transform.localPosition = new Vector3(0, m_Height, 0);
        m_ObjCloudList[4].transform.localPosition = new Vector3(0, -m_Height, 0);
        m_ObjCloudList[5].transform.localPosition = new Vector3(-m_Widht, m_Height, 0);
        m_ObjCloudList[6].transform.localPosition = new Vector3(-m_Widht, -m_Height, 0);
        m_ObjCloudList[7].transform.localPosition = new Vector3(m_Widht, m_Height, 0);
        m_ObjCloudList[8].transform.localPosition = new Vector3(m_Widht, -m_Height, 0);

        for (int i = 0; i < m_ObjCloudList.Count; i++)
        {
            for (int j = 1; j <= 13; j++)
            {
                // The integer form of Random.Range excludes its upper bound, so it returns 0 to 3,
                // and each sprite is shown with a 1 in 4 chance.
                if(Random.Range(0,4)==1)
                {
                    m_ObjCloudList[i].transform.Find("cloud" + j).gameObject.SetActive(true);
                    // Each shown sprite repeats forever: it moves two tile widths right, with the
                    // first move argument being 500 times a random factor from 0.5 to 1, then the
                    // callback moves it back one width. Each cycle therefore nets one width to the
                    // right.
                    iAction.AddAction(m_ObjCloudList[i].transform.Find("cloud" + j).gameObject,
                                      new ActionForever(new ActionSequence(new ActionMoveBy(500 * Random.Range(0.5f, 1f), new Vector3(m_Widht * 2, 0f, 0f)),
                                                               new ActionCallback((Object obj) =>
                                                                                  {
                                                                                      GameObject cloud_ = obj as GameObject;
                                                                                      cloud_.transform.localPosition -= new Vector3(m_Widht, 0f, 0f);
                                                                                  }, m_ObjCloudList[i].transform.Find("cloud" + j).gameObject))));
                    // Yields one frame after each shown sprite, spreading the setup over several
                    // frames.
                    yield return null;
                }
                else
                {
                    m_ObjCloudList[i].transform.Find("cloud"+j).gameObject.SetActive(false);
                }

            }
        }
        isOverCreate = true;
    }
}
