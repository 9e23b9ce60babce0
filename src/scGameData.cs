/*
 * Holds screen-scaling values and a few game settings, reached through the last-awakened instance.
 * The static fields are computed once, when the class is first used, from Screen.width and
 * Screen.height at that moment. They scale the 640x960 design size to the actual screen and give
 * offsets that centre the scaled design area.
 */
using UnityEngine;

public class scGameData : MonoBehaviour
{
    protected static scGameData _pinstance;

    public int Game_Moves_Count = 30;
    public static int GAMEWIDTH = 640;
    public static int GAMEHEIGHT = 960;

    public static float defaultWidth = 640;
    public static float defaultHeight = 960;
    public static float Screen_width = Screen.width;
    public static float Screen_height = Screen.height;


    public static float default_scale = defaultWidth / defaultHeight;
    /// <summary>
    /// A screen wider than 2:3 scales by height, otherwise by width. For 1080x1920, 0.5625 is below
    /// 0.667, so SCALE_X and SCALE_Y both become 1080/640 = 1.6875.
    /// </summary>
    public static float screen_scale = Screen_width / Screen_height;

    /// scale factor for Y axis
    public static float SCALE_Y = screen_scale > default_scale ? (Screen_height / defaultHeight) : (Screen_width / defaultWidth);

    /// scale factor for X axis        
    public static float SCALE_X = screen_scale > default_scale ? (Screen_height / defaultHeight) : (Screen_width / defaultWidth);


    /// scale factor for X axis        
    public static float SCALE_X2 = Screen_width / defaultWidth;

    /// fix factor that when the mobile screen is been changed
    public static float FIX_X = SCALE_X2 != +SCALE_Y ? (Screen_width - (defaultWidth) > 0 ? (Screen_width - (defaultWidth * SCALE_X)) / 2 : (Screen_width - (defaultWidth * SCALE_X)) / 2) : 0;

    /// <summary>
    /// This is non-zero only when the scale came from width. For 1080x1920 it gives (1920 - 960 *
    /// 1.6875) / 2 = 150.
    /// </summary>
    public static float FIX_Y = SCALE_X2 == SCALE_Y ? (Screen_height - defaultHeight > 0 ? (Screen_height - (defaultHeight * SCALE_X)) / 2 : (Screen_height - (defaultHeight * SCALE_Y)) / 2) : 0;

    protected int _createLine = 5;
	void Awake () {
		// getinstance returns null until this runs, and a later instance replaces an earlier one.
		_pinstance = this;
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public static scGameData getinstance()
	{
		return  _pinstance;
	}
	
	protected int _currentPage = 1;
	public int currentPage()
	{
		return _currentPage;	
	}
	
	public void currentPage(int value)
	{
		if(value  != _currentPage)
		{
			_currentPage=value;
		}
	}

	public int getcreateLine()
	{
		return _createLine;	
	}
	
	public void setcreateLine(int value)
	{
		_createLine = value;
	}
}
