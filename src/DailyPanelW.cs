/*
 * Widget with empty Awake and Start that calls DestroyWidget when destroyed.
 */
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;

public class DailyPanelW : eeGames.Widget.Widget
{
    protected override void Awake() {}
    private void Start() {}
    private void OnDestroy()
    {
        DestroyWidget();
    }
}
