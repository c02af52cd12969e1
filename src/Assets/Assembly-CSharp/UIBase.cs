using UnityEngine;
using UnityEngine.UI;
public abstract class UIBase : MonoBehaviour
{

    /// <summary>
    /// 刷新帧数限制
    /// </summary>
    protected int UpdateFrame;
    /// <summary>
    /// 是否正在运行
    /// </summary>
    public bool IsRunning;

    /// <summary>
    /// 自己组件
    /// </summary>
    protected Transform my_Transform;
    protected GameObject my_GameObject;

    /// <summary>
    /// 自己的开始委托
    /// </summary>
    protected StartEvent StartFunction;
    /// <summary>
    /// 自己的刷新委托
    /// </summary>
    protected UpdateEvent UpdateFunction;

    /// <summary>
    /// 虚初始化方法
    /// </summary>
    /// <param name="UpdateFrame">刷新帧数，默认没一帧进行一次刷新</param>
    /// <param name="IsRunning">进行中，默认进行中</param>
    public virtual void Init(int UpdateFrame = 1, bool IsRunning = true)
    {
        this.UpdateFrame = UpdateFrame;
        this.IsRunning = IsRunning;
        this.my_Transform = this.transform;
        this.my_GameObject = this.gameObject;
    }

    /// <summary>
    /// 一个方式方法 管理自己的开始方法
    /// </summary>
    public virtual void StartInvokeing()
    {
        if (StartFunction != null)
        {
            StartFunction();
        }
    }

    /// <summary>
    /// UI啥玩意儿的刷新方法
    /// </summary>
    public virtual void UpdateInvokeing()
    {
        if (!IsRunning)
            return;

        if (Time.frameCount % UpdateFrame != 0)
            return;

        if (UpdateFunction != null)
        {
            UpdateFunction();
        }

    }
}
