/*
 * Runs timed tweens and callbacks on Unity transforms. ActionHandler, a MonoBehaviour, queues
 * actions and starts pending ones at the next FixedUpdate. It then steps every unfinished action
 * from both Update and FixedUpdate, setting isFixedUpdate so each action knows which clock it is
 * on. Each action is given its target transform before Start, captures its starting state in
 * Start, advances in Step and reports completion through IsDone. ActionInterval turns elapsed time
 * into a clamped 0..1 ratio and hands it to FixedUpdate or Update overrides, which move, scale,
 * rotate, fade or blink the object. ActionSequence, ActionForever and ActionEase pass their
 * transform to inner actions, and ActionCurve supplies the points for the curve-based moves.
 */
using UnityEngine;
using System.Collections.Generic;

//----------------------------------------------------------------------
/// <summary>
/// 动作基类
/// </summary>
//----------------------------------------------------------------------
public class ActionBase
{
	//父节点
	public Transform transform = null;
	//动作名称
	public string name;
	//是否在Fixedupdate中更新
	public bool isFixedUpdate = true;

	public ActionBase()
	{}

	/// <summary>
	/// Called before stepping to capture or reset starting state; subclasses rely on it so an
	/// action can be run again.
	/// </summary>
	public virtual void Start()
	{}

	public virtual void Step(float dt)
	{}

	/// <summary>
	/// The base reports done at once, so a plain ActionBase is never stepped by ActionHandler,
	/// which checks IsDone before Step.
	/// </summary>
	public virtual bool IsDone()
	{return true;}
}

/// <summary>
/// 多动作顺序组合
/// </summary>
public class ActionSequence : ActionBase
{
	private List<ActionBase> m_Actions = new List<ActionBase>();
	/// <summary>
	/// -1 means stepping has not begun; otherwise this is the index of the child currently running.
	/// </summary>
	private int m_LastIndex = -1;

	/// <summary>
	/// Children are only stored here; they receive their transform in Start.
	/// </summary>
	public ActionSequence(params ActionBase[] actions)
	{
		for(int i=0;i<actions.Length;i++)
		{
			m_Actions.Add(actions[i]);
		}
	}

	public void AddActions(params ActionBase[] actions)
	{
		for(int i=0; i<actions.Length; i++)
		{
			// If the sequence already has a transform, new children get it and are started at once
			// so their IsDone state is fresh; otherwise the later Start covers them.
			if(transform != null)
			{
				actions[i].transform = transform;
				actions[i].Start();
			}
			m_Actions.Add(actions[i]);
		}
	}

	public override void Start()
	{
		m_LastIndex = -1;
		// Every child is started up front, not just the first, so IsDone below counts children
		// that have not run yet as unfinished.
		for (int i=0;i<m_Actions.Count;i++)
		{
		    m_Actions[i].transform = transform; // 内部数据可能需要从transform中获取
		    m_Actions[i].Start();
		}
	}
	
	public override void Step(float dt)
	{
		// The first Step only starts child 0 a second time and steps nothing, so the first child
		// advances from the next call.
		if (m_LastIndex == -1)
		{
			if (m_Actions.Count > 0)
			{
				m_LastIndex = 0;
				//第一个动作是在这里启动的，是有逻辑前后的
				m_Actions[0].Start();
			}
		}
		else if (!m_Actions[m_LastIndex].IsDone())
		{
			//同步子动作的Fixed状态
			m_Actions[m_LastIndex].isFixedUpdate = this.isFixedUpdate;
			m_Actions[m_LastIndex].Step(dt);
		}
		else if(m_LastIndex < m_Actions.Count - 1)
		{
			// When the current child is done, the next one is started in this call and stepped
			// from the following call; after the last child is done this branch does nothing.
			m_LastIndex++;
			m_Actions[m_LastIndex].Start();
		}
	}

	/// <summary>
	/// Done only when every child reports done, not just the current one; an empty sequence is done
	/// at once.
	/// </summary>
	public override bool IsDone()
	{
		for (int i=0;i<m_Actions.Count;i++)
		{
			if(!m_Actions[i].IsDone())
				return false;
		}
		return true;
	}
	
}

/// <summary>
/// 动作循环自身
/// </summary>
public class ActionForever : ActionBase
{
	//巡回执行的动作
	private ActionBase m_InnerAction;
	
	public ActionForever(ActionBase action)
	{
		m_InnerAction = action;
	}
	public override void Start ()
	{
		//同步修改
		m_InnerAction.transform = this.transform;
		m_InnerAction.Start();
	}
	public override void Step (float dt)
	{
		// With no inner action, each Step returns without doing anything.
		if(m_InnerAction == null)
			return;
		// The inner action is restarted as soon as it reports done and is stepped in the same
		// call, so no tick is lost between cycles.
		if(m_InnerAction.IsDone())
			m_InnerAction.Start();
		//同步子动作的Fixed状态
		m_InnerAction.isFixedUpdate = this.isFixedUpdate;
		m_InnerAction.Step(dt);
	}

	public override bool IsDone ()
	{
		//永远都未结束
		return false;
	}
}

/// <summary>
/// 动作功能块，用于将函数映射为动作，可带参数
/// </summary>
public class ActionCallback : ActionBase
{
	/// <summary>
	/// Each constructor sets exactly one of these three callbacks and leaves the others null.
	/// </summary>
	private Action_Callback m_Callback = null;
	private Action_CallbackI m_CallbackI = null;
	private Action_CallbackO m_CallbackO = null;
	private bool m_IsDone = false;
	
	/// <summary>
	/// Argument for the object callback; when it is null, the target's GameObject is passed
	/// instead.
	/// </summary>
	private Object m_Object = null;
	private int m_Index = -1;
	
	public ActionCallback(Action_Callback callback)
	{
		m_Callback = callback;
	}

	public ActionCallback(Action_CallbackI callback, int index)
	{
		m_CallbackI = callback;
		m_Index = index;
	}

	public ActionCallback(Action_CallbackO callback, Object obj = null)
	{
		m_CallbackO = callback;
		m_Object = obj;
	}
	
	public override void Start ()
	{
		// Clearing the flag lets the callback fire again when a sequence or ActionForever restarts
		// this action.
		m_IsDone = false;
	}
	public override void Step (float dt)
	{
		// Fires on the first Step after Start, whichever of the handler's Update or FixedUpdate
		// comes first, then not again until the next Start.
		if(!m_IsDone)
		{
			if(m_Callback != null)
				m_Callback();
			if(m_CallbackI != null)
				m_CallbackI(m_Index);
			if(m_CallbackO != null)
				m_CallbackO(m_Object == null ? transform.gameObject : m_Object);
			m_IsDone = true;
		}
	}

	public override bool IsDone ()
	{
		return m_IsDone;	
	}
}

/// <summary>
/// 动作管理器
/// </summary>
public class ActionHandler : MonoBehaviour
{
	/// <summary>
	/// Started actions; finished ones stay here until RemoveAction or Clear, and the update loops
	/// skip them.
	/// </summary>
	private List<ActionBase> m_ActionList = new List<ActionBase>();
	//需要等待的动作队列
	private List<ActionBase> m_ActionListWait = new List<ActionBase>();	           

	public ActionHandler()
	{
	}

	public void AddAction(ActionBase action)
	{
		// The action is queued, not started: its Start runs on the next FixedUpdate, so an action
		// added mid-frame waits for the physics tick.
		m_ActionListWait.Add(action);
		action.transform = transform;
	}

	public void RemoveAction(ActionBase action)
	{
		// Removes the first matching entry from both lists, so it works whether or not the action
		// has been started.
		m_ActionListWait.Remove(action);
		m_ActionList.Remove(action);
	}

	/// <summary>
	/// Reruns every started action from the transform's current state and leaves pending ones
	/// alone. Each gets one immediate Step of at most 1 second, using whatever isFixedUpdate flag
	/// it last had.
	/// </summary>
	public void Restart()
	{
		for (int i=0; i<m_ActionList.Count; i++)
		{
			var action = m_ActionList[i];
			action.transform = transform;
			action.Start();
			if (!action.IsDone())
			{
				action.Step(Mathf.Min(Time.deltaTime, 1f));
			}
		}
	}

	public void Clear()
	{
		m_ActionListWait.Clear();
		m_ActionList.Clear();
	}

	public int ActionCount
	{
		// Includes pending actions and finished ones still held in the active list.
		get { return m_ActionListWait.Count + m_ActionList.Count; }
	}
	
	/// <summary>
	/// Started actions are searched before pending ones, and the first name match wins; returns
	/// null when nothing matches.
	/// </summary>
	public ActionBase Find(string name)
	{
		for(int i=0; i<m_ActionList.Count; i++)
		{
			ActionBase action = m_ActionList[i];
			if(action.name == name)
			{
				return action;
			}
		}
		
		for(int i=0; i<m_ActionListWait.Count; i++)
		{
			ActionBase action = m_ActionListWait[i];
			if(action.name == name)
			{
				return action;
			}
		}
		return null;
	}

	void Start()
	{
	}
	
	void Update()
	{
		if(m_ActionList.Count <= 0)
			return;
		for(int i=0; i<m_ActionList.Count; i++)
		{
			ActionBase action = m_ActionList[i];
			if(!action.IsDone())
			{
				// Frame steps clear the fixed flag, so ActionInterval advances m_Elapsed and calls
				// its Update override.
				action.isFixedUpdate = false;
				action.Step(Time.deltaTime);
			}
		}
	}

	void FixedUpdate()
	{
		if(m_ActionList.Count <= 0 && m_ActionListWait.Count <= 0)
			return;
		// Pending actions are started and moved here before stepping, so they get their first
		// fixed step in this same tick.
		for(int i=0; i<m_ActionListWait.Count; i++)
		{
			ActionBase action = m_ActionListWait[i];
			action.Start();
			m_ActionList.Add(action);
		}
		m_ActionListWait.Clear();
		
		for(int i=0; i<m_ActionList.Count; i++)
		{
			ActionBase action = m_ActionList[i];
			if(!action.IsDone())
			{
				// The fixed flag routes ActionInterval to its fixed clock, its FixedUpdate
				// override and its during callback.
				action.isFixedUpdate = true;
				action.Step(Time.fixedDeltaTime);
			}
		}
	}

}

/// <summary>
/// 有播放时间的动作基类
/// </summary>
public class ActionInterval : ActionBase
{
	//累积的时间
	protected float m_Elapsed = 0;
	//fixed更新累积的时间
	protected float m_ElapsedFixed = 0;
	//播放时长
	protected float m_Duration = 1;
	//持续播放过程中的回调
	protected Action_CallbackF m_DuringCallback = null;
	
	public ActionInterval(float duration = 0)
	{
		// The default of 0 replaces the field's initial 1. With 0 the ratio is always 1 and IsDone
		// is true right after Start, so a caller that checks IsDone before stepping never applies
		// it.
		m_Duration = duration;
	}
	
	public float Duration
	{
	    get {return m_Duration;}
	}
	public float Elapsed
	{
	    get {return m_Elapsed;}
	}
	public float ElapsedFixed
	{
	    get {return m_ElapsedFixed;}
	}

	public void SetDuringCallBack(Action_CallbackF callback)
	{
		m_DuringCallback = callback;
	}
	
	public override void Start()
	{
		m_Elapsed = 0f;
		m_ElapsedFixed = 0f;
	}
	
	public override void Step(float dt)
	{
		// Two separate clocks: fixed steps drive FixedUpdate and the during callback, frame steps
		// drive Update. Example: duration 2 and fixed dt 0.5 give m_ElapsedFixed 1.5 and ratio
		// 0.75 after three fixed steps.
		if(isFixedUpdate)
		{
			m_ElapsedFixed += dt;
			float ratio = (m_Duration > 0)? (m_ElapsedFixed / m_Duration) : 1;
			ratio = Mathf.Clamp01(ratio);
			FixedUpdate(ratio);
			if(m_DuringCallback != null)
				m_DuringCallback(ratio);
		}
		else
		{
			m_Elapsed += dt;
			float ratio = (m_Duration > 0)? (m_Elapsed / m_Duration) : 1;
			ratio = Mathf.Clamp01(ratio);
			Update(ratio);
		}
	}

	public override bool IsDone()
	{
		// Both clocks must pass the duration, so under ActionHandler an interval ends only once
		// both Update and FixedUpdate have covered it.
		return (m_Elapsed >= m_Duration && m_ElapsedFixed >= m_Duration);
	}
	
	public virtual void FixedUpdate(float ratio)
	{
	}
	
	public virtual void Update(float ratio)
	{
	}
}

/// <summary>
/// 动作调匀器
/// </summary>
public class ActionEase : ActionInterval
{
	//调匀器
	protected ActionInterval m_InnerAction;
	/// <summary>
	/// Exponent applied to the ratio before it reaches the inner action.
	/// </summary>
	protected float m_Rate;
	
	public ActionEase(float duration, float rate, ActionInterval action)
		: base(duration)
	{ 
		m_InnerAction = action;
		m_Rate = rate;
	}

	public override void Start()
	{
		base.Start();
		m_InnerAction.transform = this.transform;
		m_InnerAction.Start();
	}
	/// <summary>
	/// Only the fixed path is eased. The inner action's own Step and clocks are bypassed, so this
	/// action's duration sets the timing. Example: rate 2 turns ratio 0.5 into 0.25; a rate below 1
	/// moves more early.
	/// </summary>
	public override void FixedUpdate(float ratio)
	{
		m_InnerAction.FixedUpdate(Mathf.Pow(ratio, m_Rate));
	}
}

//加速度移动
public class ActionAcceleratedMoveTo : ActionInterval
{
	protected Vector3 m_StartPos;
	protected Vector3 m_EndPos;
	//加速度
	protected Vector3 m_Accelerated;
	protected bool m_IsUpSpeed;
	
	public ActionAcceleratedMoveTo(float duration, Vector3 endPos, bool isUpSpeed)
		: base(duration)
	{
		m_EndPos = endPos;
		m_IsUpSpeed = isUpSpeed;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_StartPos = transform.localPosition;
		if(m_IsUpSpeed)
		{
			// Constant acceleration from rest: the distance after time t is a·t²/2, which equals
			// the full distance at the duration. The duration must be positive because it divides
			// here.
			m_Accelerated = (m_EndPos - m_StartPos) * 2/(m_Duration * m_Duration);
		}
        else
        {
			// The mirrored case: fast at the start and at rest on arrival.
			m_Accelerated = -(m_EndPos - m_StartPos) * 2/(m_Duration * m_Duration);
		}
	}
	
	/// <summary>
	/// Example: duration 2, start 0, end 4. At ratio 0.5 the speeding-up move is at 1 and the
	/// slowing-down move is at 3; both are at 0 when ratio is 0 and at 4 when it is 1.
	/// </summary>
	public override void FixedUpdate(float ratio)
	{
		if(m_IsUpSpeed)
			transform.localPosition = m_StartPos + 0.5f * m_Accelerated * (ratio * m_Duration) * (ratio * m_Duration);
		else
			transform.localPosition = m_EndPos + 0.5f * m_Accelerated * ((1 - ratio) * m_Duration) * ((1 - ratio) * m_Duration);
	}
}

/// <summary>
/// 移动到
/// </summary>
public class ActionMoveTo : ActionInterval
{
	protected Vector3 m_StartPos;
	protected Vector3 m_EndPos;
	
	public ActionMoveTo(float duration, Vector3 endPos)
		: base(duration)
	{
		m_EndPos = endPos;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Read at Start, so inside a sequence the move begins wherever earlier actions left the
		// object.
		m_StartPos = transform.localPosition;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localPosition = m_StartPos * (1.0f - ratio) + m_EndPos * ratio;
	}
}

/// <summary>
/// 移动一段距离
/// </summary>
public class ActionMoveBy : ActionMoveTo
{
	private Vector3 m_MoveOffset;
	
	public ActionMoveBy(float duration, Vector3 offset)
		: base(duration, Vector3.zero)
	{
		m_MoveOffset = offset;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Must come after base.Start, which sets m_StartPos. The end is recomputed on each Start,
		// so a restart moves by the offset again from the new spot.
		m_EndPos = m_StartPos + m_MoveOffset;
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 移动到（全局坐标）
/// </summary>
//----------------------------------------------------------------------
public class ActionMoveToGlobal : ActionInterval
{
	protected Vector3 m_StartPos;
	protected Vector3 m_EndPos;
	
	public ActionMoveToGlobal(float duration, Vector3 endPos)
		: base(duration)
	{
		m_EndPos = endPos;
	}
	
	public override void Start()
	{
		base.Start();
		
		// World-space counterpart of ActionMoveTo.
		m_StartPos = transform.position;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.position = m_StartPos * (1.0f - ratio) + m_EndPos * ratio;
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 精灵宽度改变
/// </summary>
//----------------------------------------------------------------------
public class ActionSprWidthChange : ActionInterval
{
	private UISprite m_uiSpr = null;
	
	private float m_StartWidth = 0;
	private float m_EndWidth = 0;
	
	private int m_MinWidth = 0;
	
	public ActionSprWidthChange(float duration, float EndWidth, int MinWidth)
		: base(duration)
	{
		m_EndWidth = EndWidth;
		m_MinWidth = MinWidth;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_uiSpr = transform.gameObject.GetComponent<UISprite>();
		m_StartWidth = m_uiSpr.width * m_uiSpr.transform.localScale.x;
	}
	
	public override void FixedUpdate(float ratio)
	{
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 精灵高度改变
/// </summary>
//----------------------------------------------------------------------
public class ActionSprHeightChange : ActionInterval
{
	private UISprite m_uiSpr = null;
	private float m_StartHeight = 0;
	private float m_EndHeight = 0;
	private int m_MinHeight = 0;
	
	public ActionSprHeightChange(float duration, float EndHeight, int MinHeight)
		: base(duration)
	{
		m_EndHeight = EndHeight;
		m_MinHeight = MinHeight;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_uiSpr = transform.gameObject.GetComponent<UISprite>();
		m_StartHeight = m_uiSpr.height * m_uiSpr.transform.localScale.y;
	}
	
	public override void FixedUpdate(float ratio)
	{
	}
}

//----------------------------------------------------------------------
/// <summary>
/// Labeldes改变
/// </summary>
//----------------------------------------------------------------------
public class ActionLbDesChange : ActionInterval
{
	private UILabel m_uiLb = null;
	
	private string m_StartDes = "";
	private int m_StartNum = 0;
	private int m_EndNum = 0;
	
	public ActionLbDesChange(float duration, string startDes, int startNum, int endNum)
		: base(duration)
	{
		m_StartDes = startDes;
		m_StartNum = startNum;
		m_EndNum = endNum;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_uiLb = transform.gameObject.GetComponent<UILabel>();
	}
	
	public override void FixedUpdate(float ratio)
	{
		// Writes the interpolated, rounded count into the label inside the bracket markup.
		// Example: start 10, end 20, ratio 0.3 shows 13.
		m_uiLb.text = m_StartDes + " [4eff00]+" + Mathf.RoundToInt(m_StartNum * (1.0f - ratio) + m_EndNum * ratio) + "[-]";
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 抖动效果
/// </summary>
//----------------------------------------------------------------------
public class ActionShake : ActionInterval
{
	Vector3 m_Range = Vector3.zero;
	float m_Attenuation = 1;//衰减系数，范围可取0.0~1.0
	Vector3 m_PosBak;
	Vector3 m_RangeBak;
	
	bool m_EndFlag;
	
	public ActionShake(float duration, Vector3 range, float atte = 1f)
		: base(duration)
	{
		m_Range = range;
		m_Attenuation = atte;
		// Kept so that Start can restore the full range after attenuation shrank it on an earlier
		// run.
		m_RangeBak = range;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Resting position: every jitter is offset from it, and the object is returned to it at
		// the end.
		m_PosBak = transform.localPosition;
		m_Range = m_RangeBak;
		m_EndFlag = false;
	}
	
	public override void FixedUpdate(float ratio)
	{
		Vector3 realValue = Vector3.zero;
		// Axes with zero range stay put; the others get a new random offset each fixed step. With
		// range 1 and attenuation 0.5 the bound goes 1, 0.5, 0.25 on successive steps.
		if(m_Range.x != 0)
			realValue.x = Random.Range(-m_Range.x, m_Range.x);
		if(m_Range.y != 0)
			realValue.y = Random.Range(-m_Range.y, m_Range.y);
		if(m_Range.z != 0)
			realValue.z = Random.Range(-m_Range.z, m_Range.z);
		
		transform.localPosition = m_PosBak + realValue;
		//衰减
		m_Range *= m_Attenuation;
	}
	
	public override bool IsDone()
	{
		//结束时恢复原位置
		if(m_EndFlag)
			return true;
		// Only the frame clock m_Elapsed is checked here. The reset happens inside this query the
		// first time it passes the duration, and m_EndFlag then keeps the action done until the
		// next Start.
		if(m_Elapsed >= m_Duration)
		{
			transform.localPosition = m_PosBak;
			m_EndFlag = true;
		}
		return m_EndFlag;
	}
}

/// <summary>
/// UIScrollView中的物体的移动
/// </summary>
public class ActionScrvMoveTo : ActionInterval
{
	Vector3 m_InitialPos;
	protected Vector3 m_StartPos;
	protected Vector2 m_StartClipOffset;
	Vector2 m_EndOffset;
	Vector3 m_EndPos;
	
	public ActionScrvMoveTo(float duration, Vector3 initialPos, Vector2 endOffset)
		: base(duration)
	{
		m_InitialPos = initialPos;
		m_EndOffset = endOffset;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_StartPos = transform.localPosition;
		m_StartClipOffset = transform.GetComponent<UIPanel>().clipOffset;
		// The target is the initial position shifted back by the end offset, while the clip offset
		// moves toward the end offset, so content and clip region move in opposite directions.
		m_EndPos = m_InitialPos - new Vector3(m_EndOffset.x, m_EndOffset.y, 0);
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localPosition = m_StartPos * (1.0f - ratio) + m_EndPos * ratio;
		transform.GetComponent<UIPanel>().clipOffset = m_StartClipOffset * (1.0f - ratio) + m_EndOffset * ratio;
	}
}

/// <summary>
/// 移动一段距离
/// </summary>
public class ActionScrvMoveBy : ActionScrvMoveTo
{
	private Vector2 m_Offset;
	
	/// <summary>
	/// The base gets zeros: its Start still records the position and clip offset, and the
	/// FixedUpdate below never uses the computed end.
	/// </summary>
	public ActionScrvMoveBy(float duration, Vector2 offset)
		: base(duration, Vector3.zero, Vector2.zero)
	{
		m_Offset = offset;
	}
	
	public override void FixedUpdate(float ratio)
	{
		// Relative move. Example: offset (0,100) at ratio 0.5 lowers position y by 50 and raises
		// clip offset y by 50 from their start values.
		transform.localPosition = m_StartPos - new Vector3(m_Offset.x, m_Offset.y, 0) * ratio;
		transform.GetComponent<UIPanel>().clipOffset = m_StartClipOffset + m_Offset * ratio;
	}
	
}

/// <summary>
/// 缩放到
/// </summary>
public class ActionScaleTo : ActionInterval
{
	protected Vector3 m_StartScale;
	protected Vector3 m_EndScale;
	
	public ActionScaleTo(float duration, Vector3 scale)
		: base(duration)
	{
		m_EndScale = scale;
	}
	
	public override void Start()
	{
		base.Start();
		m_StartScale = transform.localScale;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localScale = m_StartScale * (1.0f - ratio) + m_EndScale * ratio;
	}
}

/// <summary>
/// 缩放一段量
/// </summary>
public class ActionScaleBy : ActionScaleTo
{
	private Vector3 m_Offest;
	
	public ActionScaleBy(float duration, Vector3 offset)
		: base(duration, Vector3.zero)
	{
		m_Offest = offset;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Per-axis multiplication, so the offset acts as a factor. Example: start (2,2,1) with
		// offset (0.5,0.5,1) ends at (1,1,1).
		m_EndScale.x = m_StartScale.x * m_Offest.x;
		m_EndScale.y = m_StartScale.y * m_Offest.y;
		m_EndScale.z = m_StartScale.z * m_Offest.z;
	}
}

/// <summary>
/// 闪动(可变周期)
/// </summary>
public class ActionBlink : ActionInterval
{
	private int m_Times;
	//初始缩放	
	private Vector3 m_ScaleBak;
	private bool m_FirstFlag = true;

	public ActionBlink(float duration, int blinks)
		: base(duration)
	{ 
		m_Times = blinks;
	}

	public override void Start()
	{
		base.Start();
		
		// The original scale is captured only on the first Start, so a restart during a hidden
		// phase does not record a zero scale.
		if(m_FirstFlag)
		{
			m_ScaleBak = transform.localScale;
			m_FirstFlag = false;
		}
	}
	
	public override void FixedUpdate(float ratio)
	{
		// Each of the m_Times periods hides then shows the object. Example: 2 blinks give periods
		// of 0.5; ratio 0.2 is hidden, 0.3 shown, 0.6 hidden again, and ratio 1 always ends
		// visible.
		float perT = 1.0f / m_Times;
		float unit = (ratio % perT);
		transform.localScale = (unit > perT/2 || ratio >= 1f)? m_ScaleBak : Vector3.zero;
	}
}

//同步的星星闪动
public class SyncXingxingBlink : ActionBase
{
	private float m_DFadeout =0;
	private float m_Wait1 = 0;
	private float m_DFadein =0;
	private float m_Wait2 = 0;

	private float m_AllD;

	private UIWidget m_Widget;
	
	public SyncXingxingBlink(float dFadeout, float wait1, float dFadein, float wait2)
	{
		m_DFadeout = dFadeout;
		m_Wait1 = wait1;
		m_DFadein = dFadein;
		m_Wait2 = wait2;

		// Length of one full cycle of the four phases.
		m_AllD = m_DFadeout+m_Wait1+m_DFadein+m_Wait2;
	}

	public override void Start()
	{
		base.Start();

		// The widget is looked up only once; an existing or newly added UIWidget is set to opaque
		// white.
		if(m_Widget == null)
		{
			m_Widget = transform.GetComponent<UIWidget>();
			if(m_Widget!=null)
			{
				m_Widget.color = new Color(1,1,1,1);
			}else
			{
				m_Widget = transform.gameObject.AddComponent<UIWidget>();
				m_Widget.color = new Color(1,1,1,1);
			}
		}

	}

	public override void Step(float dt)
	{
		Color col = m_Widget.color;

		// The phase comes from global Time.time modulo the cycle and ignores dt and start time, so
		// all instances blink in step. Example: phases 1, 0.5, 1 and 0.5 give a 3-second cycle; at
		// time 6.5, t is 0.5 and alpha is 0.5.
		float t = Time.time - ((int)(Time.time/m_AllD))*m_AllD;

		if(t < m_DFadeout)//闪烁先渐弱
		{
			col.a =1- t/m_DFadeout;
		}else if(t < m_Wait1+m_DFadeout)
		{
			//等待期间保持当前透明度
		}else if(t < m_Wait1+m_DFadeout+m_DFadein)//闪烁渐强
		{
			// During the final wait no branch matches, so alpha stays at the value the fade-in
			// reached.
			col.a = (t-m_Wait1-m_DFadeout)/m_DFadein;
		}

		m_Widget.color = col;
	}
	
	public override bool IsDone()
	{
		return false;
	}
}

/// <summary>
/// 旋转到
/// </summary>
public class ActionRotateTo : ActionInterval
{
	protected Quaternion m_StartRot;
	protected Quaternion m_EndRot;

	public ActionRotateTo(float duration, Quaternion rot)
		: base(duration)
	{
		m_EndRot = rot;
	}
	
	public ActionRotateTo(float duration, Vector3 euler)
		: base(duration)
	{
		m_EndRot = Quaternion.Euler(euler);
	}
	
	public override void Start()
	{
		base.Start();
		
		m_StartRot = transform.localRotation;
	}
	
	public override void FixedUpdate(float ratio)
	{
		// Slerp takes the shortest path between start and end.
		transform.localRotation = Quaternion.Slerp(m_StartRot, m_EndRot, ratio);
	}
}

//加速度旋转
public class ActionAcceleratedRotateTo : ActionInterval
{
	protected Quaternion m_StartRot;
	protected Quaternion m_EndRot;
	//加速度
	protected Vector3 m_Accelerated;
	protected bool m_IsUpSpeed;
	
	public ActionAcceleratedRotateTo(float duration, Vector3 euler, bool isUpSpeed)
		: base(duration)
	{
		m_EndRot = Quaternion.Euler(euler);
		m_IsUpSpeed = isUpSpeed;
	}
	
	public override void Start()
	{
		base.Start();

		m_StartRot = transform.localRotation;
	}
	
	public override void FixedUpdate(float ratio)
	{
	}
}

/// <summary>
/// 旋转一个量
/// </summary>
public class ActionRotateBy : ActionRotateTo
{
	private Quaternion m_DeltaRot;

	public ActionRotateBy(float duration, Quaternion rot)
		: base(duration, rot)
	{
	 	m_DeltaRot = rot;
	}

	public ActionRotateBy(float duration, Vector3 euler)
		: base(duration, euler)
	{
		m_DeltaRot = Quaternion.Euler(euler);
	}

	public override void Start()
	{
		base.Start();
		
		// Delta is applied on the right, in the object's local frame, after base.Start captured
		// the start; this replaces the end rotation set by the base constructor.
		m_EndRot = m_StartRot * m_DeltaRot;
	}
}

/// <summary>
/// 旋转一个量
/// </summary>
public class ActionRotateBySimple : ActionInterval
{
	private Quaternion m_StartRot;
	private Vector3 m_Euler;

	public ActionRotateBySimple(float duration, Vector3 euler)
		: base(duration)
	{
		m_Euler = euler;
	}

	public override void Start()
	{
		base.Start();
		
		m_StartRot = transform.localRotation;
	}

	public override void FixedUpdate(float ratio)
	{
		// Scales the Euler angles instead of slerping, so large turns keep their size and
		// direction. Example: euler (0,0,360) at ratio 0.5 gives 180 degrees, where
		// ActionRotateBy's slerp to the same target would not turn.
		transform.localRotation = m_StartRot * Quaternion.Euler(m_Euler * ratio);
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 曲线定义
/// </summary>
//----------------------------------------------------------------------
public class ActionCurve 
{
	public enum CurveType
	{
		//二次bezier
		Bezier2,
		//三次bezier
		Bezier3,
		//二次样条
		BSpline2,
		//三次样条
		BSpline3,
	}

	Vector3 m_P0;
	Vector3 m_P1;
	Vector3 m_P2;
	Vector3 m_P3;
	/// <summary>
	/// Basis weights, built on the first spline evaluation.
	/// </summary>
	float[,] m_S;
	
	CurveType m_CurveType = CurveType.BSpline3;

	public ActionCurve()
	{}

	public CurveType Type
	{
		get { return m_CurveType; }
		set { m_CurveType = value; }
	}
	public Vector3 V0
	{
		get { return m_P0; }
		set { m_P0 = value; }
	}
	public Vector3 V1
	{
		get { return m_P1; }
		set { m_P1 = value; }
	}
	public Vector3 V2
	{
		get { return m_P2; }
		set { m_P2 = value; }
	}
	public Vector3 V3
	{
		get { return m_P3; }
		set { m_P3 = value; }
	}

	/// <summary>
	/// t is expected in 0..1 and is not clamped here; ActionInterval already clamps its ratio.
	/// </summary>
	public Vector3 Calculate(float t)
	{
		if(m_CurveType == CurveType.Bezier2)
		{
			Vector3 sp = m_P0 * (1 - t) * (1 - t)
						+ m_P1 * 2 * t * (1 - t)
						+ m_P2 * t * t;
			return sp;
		}else if(m_CurveType == CurveType.Bezier3)
		{
			Vector3 sp = m_P0 * (1 - t) * (1 - t) * (1 - t)
						+ m_P1 * 3 * t * (1 - t) * (1 - t)
						+ m_P2 * 3 * t * t * (1 - t)
						+ m_P3 * t * t * t;	
			return sp;
		}else if(m_CurveType == CurveType.BSpline2)
		{
			// Two segments: the first half runs P0 to P1 with P0 repeated as the lead point, the
			// second half P1 to P2 with P2 repeated. A t of 1 lands exactly on P2.
			t *= 2;
			if(t < 1)
			{
				return CalculateInner(t, m_P0, m_P0, m_P1, m_P2);	
			}
			return CalculateInner(t-1, m_P0, m_P1, m_P2, m_P2);	
		}else//bspline3
		{
			// Three segments: P0 to P1, P1 to P2 and P2 to P3. Example: t 0.5 becomes 1.5, which
			// is the middle segment at local 0.5.
			t *= 3;
			if(t < 1)
			{
				return CalculateInner(t, m_P0, m_P0, m_P1, m_P2);	
			}else if(t < 2)
			{
				return CalculateInner(t-1, m_P0, m_P1, m_P2, m_P3);	
			}
			return CalculateInner(t-2, m_P1, m_P2, m_P3, m_P3);	
		}
	}

	/// <summary>
	/// Cubic over four points that passes p1 at t 0 and p2 at t 1. The weights are (0,1,0,0) at t 0
	/// and (0,0,1,0) at t 1, and at every t they sum to 1, so the result is a weighted average of
	/// the points.
	/// </summary>
	private Vector3 CalculateInner(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		if(m_S == null)
		{
			m_S = new float[,]{{-0.5f, 1f, -0.5f, 0}, 
				               {1.5f,-2.5f,  0,    1}, 
				               {-1.5f, 2, 0.5f,    0}, 
				               {0.5f, -0.5f, 0,    0}};
		}
		float pow2 = t*t;
		float pow3 = t*t*t;
		
		Vector3 v = p0*(m_S[0,0]*pow3 + m_S[0,1]*pow2 + m_S[0,2]*t + m_S[0,3]) 
					+ p1*(m_S[1,0]*pow3 + m_S[1,1]*pow2 + m_S[1,2]*t + m_S[1,3])  
					+ p2*(m_S[2,0]*pow3 + m_S[2,1]*pow2 + m_S[2,2]*t + m_S[2,3])  
					+ p3*(m_S[3,0]*pow3 + m_S[3,1]*pow2 + m_S[3,2]*t + m_S[3,3]);

		return v;
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 曲线运动
/// </summary>
//----------------------------------------------------------------------
public class ActionBezierTo : ActionInterval
{
	protected ActionCurve m_Curve = new ActionCurve();

	public ActionBezierTo(float duration, Vector3 position1, Vector3 positionDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.Bezier2;
		m_Curve.V1 = position1;
		m_Curve.V2 = positionDest;
	}

	public ActionBezierTo(float duration, Vector3 position1, Vector3 position2, Vector3 positionDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.Bezier3;
		m_Curve.V1 = position1;
		m_Curve.V2 = position2;
		m_Curve.V3 = positionDest;
	}
	
	public override void Start()
	{
		base.Start();
		
		// The current local position becomes the first control point, so the curve starts where
		// the object is and ends at positionDest.
		m_Curve.V0 = transform.localPosition;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localPosition = m_Curve.Calculate(ratio);
	}
}

//----------------------------------------------------------------------
/// <summary>
/// BSpline运动
/// </summary>
//----------------------------------------------------------------------
public class ActionBSplineTo : ActionInterval
{
	protected ActionCurve m_Curve = new ActionCurve();
	
	public ActionBSplineTo(float duration, Vector3 position1, Vector3 positionDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.BSpline2;
		m_Curve.V1 = position1;
		m_Curve.V2 = positionDest;
	}
	
	public ActionBSplineTo(float duration, Vector3 position1, Vector3 position2, Vector3 positionDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.BSpline3;
		m_Curve.V1 = position1;
		m_Curve.V2 = position2;
		m_Curve.V3 = positionDest;
	}
	
	public override void Start()
	{
		base.Start();
		
		// Uses world position, unlike ActionBezierTo.
		m_Curve.V0 = transform.position;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.position = m_Curve.Calculate(ratio);
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 曲线运动偏移
/// </summary>
//----------------------------------------------------------------------
public class ActionBezierBy : ActionBezierTo
{
	private Vector3 m_Offset1;
	private Vector3 m_Offset2;
	private Vector3 m_Offset3;

	public ActionBezierBy(float duration, Vector3 offset, Vector3 offsetDest)
		: base(duration, offset, offsetDest)
	{
		// Saves the given points as offsets. With the two-point constructor, V3 keeps its default
		// zero, which the quadratic curve never reads.
		m_Offset1 = m_Curve.V1;
		m_Offset2 = m_Curve.V2;
		m_Offset3 = m_Curve.V3;
	}
	
	public ActionBezierBy(float duration, Vector3 offset1, Vector3 offset2, Vector3 offsetDest)
		: base(duration, offset1, offset2, offsetDest)
	{
		m_Offset1 = m_Curve.V1;
		m_Offset2 = m_Curve.V2;
		m_Offset3 = m_Curve.V3;
	}
	
	public override void Start()
	{
		Vector3 vPos = transform.localPosition;
		// Offsets are rebased on the current position at each Start while the stored offsets stay
		// unchanged; base.Start then sets V0 to that same position.
		m_Curve.V1 = m_Offset1 + vPos;
		m_Curve.V2 = m_Offset2 + vPos;
		m_Curve.V3 = m_Offset3 + vPos;
		//初始化父类
		base.Start();
	}
}

//BezierPopup小技能使用的类专用
public class ActionBezierPopup : ActionInterval
{

	protected ActionCurve m_Curve = new ActionCurve();

	public ActionBezierPopup(float duration,Vector3 position1, Vector3 position2, Vector3 positionDest) : base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.Bezier2;
		m_Curve.V1 = position1;
		m_Curve.V2 = positionDest;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_Curve.V0 = transform.localPosition;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localPosition = m_Curve.Calculate(ratio);
		// Only the curve's x is kept; y and z are forced to 0 on every step.
		transform.localPosition = new Vector3(transform.localPosition.x,0,0);
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 曲线强缩放
/// </summary>
//----------------------------------------------------------------------
public class ActionBezierScaleTo : ActionInterval
{
	protected ActionCurve m_Curve = new ActionCurve();
	
	public ActionBezierScaleTo(float duration, Vector3 scale1, Vector3 scaleDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.Bezier2;
		m_Curve.V1 = scale1;
		m_Curve.V2 = scaleDest;
	}
	
	public ActionBezierScaleTo(float duration, Vector3 scale1, Vector3 scale2, Vector3 scaleDest)
		: base(duration)
	{
		m_Curve.Type = ActionCurve.CurveType.Bezier3;
		m_Curve.V1 = scale1;
		m_Curve.V2 = scale2;
		m_Curve.V3 = scaleDest;
	}
	
	public override void Start()
	{
		base.Start();
		
		// The curve runs over scale values, starting from the current scale.
		m_Curve.V0 = transform.localScale;
	}
	
	public override void FixedUpdate(float ratio)
	{
		transform.localScale = m_Curve.Calculate(ratio);
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 曲线强缩放偏移
/// </summary>
//----------------------------------------------------------------------
public class ActionBezierScaleBy : ActionBezierScaleTo
{
	private Vector3 m_Offset1;
	private Vector3 m_Offset2;
	private Vector3 m_Offset3;

	public ActionBezierScaleBy(float duration, Vector3 offset, Vector3 offsetDest)
		: base(duration, offset, offsetDest)
	{
		m_Offset1 = m_Curve.V1;
		m_Offset2 = m_Curve.V2;
		m_Offset3 = m_Curve.V3;
	}
	
	public override void Start()
	{
		Vector3 vLocalScale = transform.localScale;
		// Offsets are added to the current scale, not multiplied as in ActionScaleBy.
		m_Curve.V1 = m_Offset1 + vLocalScale;
		m_Curve.V2 = m_Offset2 + vLocalScale;
		m_Curve.V3 = m_Offset3 + vLocalScale;
		//初始化父类
		base.Start();
	}
}

//----------------------------------------------------------------------
/// <summary>
/// 透明度动作,改变某一属性对应的透明度值
/// </summary>
//----------------------------------------------------------------------
public class ActionFade : ActionInterval
{
	private float m_StartAlpha;
	private float m_EndAlpha;
	
	private Color m_Color;
	private string m_UniformName;
	
	public ActionFade(float duration, string uniformName, float endAlpha = 0, float startAlpha = -1)
		: base(duration)
	{
		m_UniformName = uniformName;
		m_EndAlpha = endAlpha;
		// A negative start alpha, the default -1, keeps the alpha read from the material at Start.
		m_StartAlpha = startAlpha;
	}
	
	public override void Start()
	{
		base.Start();
		
		m_Color = transform.renderer.material.GetColor(m_UniformName);
		if(m_StartAlpha >= 0)
			m_Color.a = m_StartAlpha;
	}
	
	/// <summary>
	/// Runs on the frame path, not the fixed one like the other intervals here. Example: start
	/// alpha 1, end 0 and ratio 0.25 give 0.75.
	/// </summary>
	public override void Update(float ratio)
	{
		var col = m_Color;
		col.a = m_Color.a * (1 - ratio) + m_EndAlpha * ratio;
		transform.renderer.material.SetColor(m_UniformName, col);
	}
}//end class.
