/*
 * Ties a UI button to a LevelProfile. Each button registers itself in the static all index under
 * its level number. A click, or PlayLevel with that number, makes the button's profile the current
 * LevelProfile.main. The index also lets a button look up the next level, to decide whether it is
 * the player's frontier and scroll it into view.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent (typeof (Button))]
public class LevelButton : MonoBehaviour  {
    /// <summary>
    /// 引用这个按钮的锁
    /// </summary>
    private LevelButtonLocker locker;
    /// <summary>
    /// 显示等级的文本
    /// </summary>
    private Text label;
    [SerializeField]
    /// <summary>
    /// 等级描述文件
    /// </summary>
    public LevelProfile profile;
    /// <summary>
    /// 全局的按钮索引
    /// </summary>
    public static Dictionary<int, LevelButton> all = new Dictionary<int, LevelButton>();

	public bool			_bClick;

    public static void PlayLevel(int i)
    {
        if (!all.ContainsKey(i)) return;
        all[i].OnClick();
    }
    void Awake() {
        Button btn = GetComponent<Button> ();
        locker = GetComponent<LevelButtonLocker>();
        // Dictionary.Add throws if two buttons share a level number, so level numbers must be
        // unique among loaded buttons.
        all.Add(profile.level, this);
        if (btn != null)
        	btn.onClick.AddListener (() => OnClick ());
        label = GetComponentInChildren<Text>();
        label.text = this.gameObject.name;
    }
    /// <summary>
    /// A destroyed button leaves the index, so the buttons of a closed scene are not kept.
    /// </summary>
    void OnDestroy() {
        all.Remove(profile.level);
    }

    public void OnClick()
    {
		if(CPanel.uiAnimation > 0)
		{
			return;
		}
        
		// Once a click goes through, _bClick stays true in this class, so later clicks on this
		// button are ignored.
		if(_bClick)
		{
			return;
		}

        LoadLevel();    // 加载当前按钮对应的关卡
		_bClick = true;
    }
    public bool IsLocked()
    {
        if (this.locker)
            return this.locker.IsLocked();
        else
            return false;
    }
    /// <summary>
    /// 自动滚动到当前用户
    /// </summary>
    public void ShowItIfItCurrentLevel()
    {
        if (this.IsLocked()) return;  // 如果自己锁着，则不做此处理
        if (all.ContainsKey(this.profile.level + 1) &&   // 判断索引中是否包含下一个关卡
            all[this.profile.level + 1].IsLocked())      // 判断下一个关卡是否还未解锁
        {               
            ScrollRect scroller = GetComponentInParent<ScrollRect>();
            RectTransform content = scroller.content;
            Vector3 position = content.transform.position;
            // Shifts the content so this button ends near mid-screen. For example, Screen.height
            // 1920 and a button at y 400 move the content up by 560.
            position.y += Screen.height / 2 - this.transform.position.y;
            content.transform.position = position;
            scroller.velocity = Vector3.up * 10;
        }
    }
    /// <summary>
    /// 加载当前按钮对应的关卡
    /// </summary>
    public void LoadLevel()
    {
        LevelProfile.main = this.profile;
    }
    /// <summary>
    /// 获取当前按钮对应的关卡序号
    /// </summary>
    /// <returns></returns>
    public int GetNumber() {
        // Based on the button's position among its siblings, not on profile.level.
        return this.transform.GetSiblingIndex() + 1;
    }
}
