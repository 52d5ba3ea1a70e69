using UnityEngine;
using System;

/// <summary>
/// Pickup and obstacle kinds met during a run.
/// </summary>
public enum PropType{

	Gold,   //金币
	
	Cart,   //方块箱子
	
	Car,    //滚子
	
	Down,   //下蹲
	
	Jump,   //跳起
	
	Fly,    //飞行
	
	Magnet, //磁铁
	
	Accelerate,//加速
	
	Invincible,//无敌
	
	Baoxiang   //宝箱
	
}
//控制滑点方向
	public enum Control_Direction{
		
		Up,//向上

		Down,//向下

		Left,//向左

		Right,//向右
		
	}
    /// <summary>
    /// Top-level game mode: menu or in a run.
    /// </summary>
    public enum State {

        Menu,//菜单

        Game,//游戏中

    }

namespace AnimationOrTween {
    [System.Serializable]
    public enum Trigger
    {
        /// <summary>
        /// Play the tween on click.
        /// </summary>

        OnClick,

        /// <summary>
        /// Play the tween if the object is being hovered over.
        /// </summary>

        OnHover,

        /// <summary>
        /// Play the tween if the object is being pressed.
        /// </summary>

        OnPress,

        /// <summary>
        /// Not documented here; the names show they split hover, press, activate and select into
        /// their true and false cases.
        /// </summary>
        OnHoverTrue,

        OnHoverFalse,

        OnPressTrue,

        OnPressFalse,

        OnActivate,

        OnActivateTrue,

        OnActivateFalse,

        OnDoubleClick,

        OnSelect,

        OnSelectTrue,

        OnSelectFalse
    }

    /// <summary>
    /// The numeric values carry meaning: -1 reverse, 0 toggle, 1 forward; changing them alters any
    /// comparison or arithmetic on them.
    /// </summary>
    [System.Serializable]
    public enum Direction
    {
        /// <summary>
        /// Play in reverse.
        /// </summary>

        Reverse = -1,

        /// <summary>
        /// If played forward, will play reverse, and vice versa.
        /// </summary>

        Toggle = 0,

        /// <summary>
        /// Play forward.
        /// </summary>

        Forward = 1
    }

    [System.Serializable]
    public enum EnableCondition
    {
        /// <summary>
        /// Do nothing. Leaves it up to the user to disable the change in some other way.
        /// </summary>

        DoNothing = 0,

        /// <summary>
        /// Enable the object, setting it to the first state, and playing the forward sequence.
        /// </summary>

        EnableThenPlay,
    }

    /// <summary>
    /// The values mirror Direction: -1 after reverse, 1 after forward, 0 never.
    /// </summary>
    [System.Serializable]
    public enum DisableCondition
    {
        /// <summary>
        /// Do not disable when the sequence finishes.
        /// </summary>

        DoNotDisable = 0,

        /// <summary>
        /// Disable after the reverse sequence finishes. The object is disabled at the end of the reverse animation.
        /// </summary>

        DisableAfterReverse = -1,

        /// <summary>
        /// Disable after the forward sequence finishes. The object is disabled at the end of the forward animation.
        /// </summary>

        DisableAfterForward = 1,
    }
}
