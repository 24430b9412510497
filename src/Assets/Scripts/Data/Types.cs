/*
 * Declares the shared enums and delegate types for game state, item kinds, input keys and
 * platforms, along with callback signatures that pass frames, views and items. TouchType is what
 * View.touch returns, via Frame.touch.
 */
using UnityEngine;

public enum GoddessStatusEnum {
    stand, run, fall, busy, end
}

public enum GoddessOrientationEnum {
    left, right
}

public enum ItemType {
    // numbers
    constant,

    // 2d shapes
    shapeSquare,
    shapeTriangle,
    shapeRectangle,
    shapeTrapezoid,
    shapeCircle,
    shapeEllipse,

    // 3d figures
    figureCube,
    figurePyramid,
    figureCuboid,
    figureCylinder,
    figureCone,
    figureSphere,
    figureSemiSphere,

    // calculus
    integration,

    // algebra
    matrix
}

public enum GoddessSizeEnum
{
    small, normal, large
}

public enum GravityEnum {
    normal, reversed
}

public enum TouchType {
    /// <summary>
    /// none means no contact; the other four values name a side.
    /// </summary>
    none, top, bottom, left, right
}

public delegate void GetItemDelegate (Item item, Frame itemFrame);
/// <summary>
/// Besides the frame, the caller passes a UnityAction that the handler can invoke once its work
/// finishes.
/// </summary>
public delegate void SendFirstItemDelegate(Frame itemFrame, UnityEngine.Events.UnityAction completion);
public delegate void GetCoinDelegate(View coinView, Frame frame);
public delegate void EndWithCardDelegate(Frame endEntityViewFrame);
public delegate void UndoneDelegate();
public delegate void ShowSnapShotDelegate(EntityView[] evs);

public enum KeyType {
    // Level choosing
    Chinese, English, Info, Sound, Language, Return, Quit,
    // Action
    Left, Right, Up, Down, Action, Pause, Zoom, Exit, Restart, Resume
}

public enum KeyEvent {
   Up, Down, Hold
}

public enum PlatformType {
   Mobile, Steam, Xbox, TV
}
