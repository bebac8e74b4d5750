/*
 * Shows an editor-only debug overlay of eight text lines plus a title, toggled by four button
 * handlers that share one on/off flag. Each handler either shows the texts and fills them from a
 * different source, or hides them and cancels any pending refresh. Two fill methods reschedule
 * themselves every 0.1 seconds through Invoke, so the overlay stays live until HideText calls
 * CancelInvoke.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIDebugInf : MonoBehaviour {

	public TextMesh textTitle;
	public TextMesh text01;
	public TextMesh text02;
	public TextMesh text03;
	public TextMesh text04;
	public TextMesh text05;
	public TextMesh text06;
	public TextMesh text07;
	public TextMesh text08;

	/// <summary>
	/// Shared by all four buttons, so pressing a second button while the overlay is on hides it
	/// instead of switching views.
	/// </summary>
	bool  onOff = false;

	/// <summary>
	/// Row targets for DisplayDebugInf04, indexed by grid row; filled only in the editor, matching
	/// the editor-only buttons.
	/// </summary>
	List<TextMesh>  testList = new List<TextMesh>();

	private static UIDebugInf inst;
	/// <summary>
	/// Instance returns whatever object last ran this constructor, and null before any has.
	/// </summary>
	private UIDebugInf()  
	{  		
		inst = this;
	} 
	
	public static UIDebugInf Instance {  
		get {  
			return inst;  
		}  
	}


	void Start () {
		if( Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor )
		{
			testList.Add( text01 );
			testList.Add( text02 );
			testList.Add( text03 );
			testList.Add( text04 );
			testList.Add( text05 );
			testList.Add( text06 );
			testList.Add( text07 );
			testList.Add( text08 );
		}
	}
	
	void ButtonPress01() {
		if( Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor  )
		{
			onOff = !onOff;
			if ( onOff ) {
				DspText();
				DisplayDebugInf01();
			} else {
				HideText();
			}		
		}
	}

	void ButtonPress02()
	{
		if( Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor  ) 
		{
			onOff = !onOff;
			if ( onOff ) {
				DspText();
				DisplayDebugInf02();
			} else {
				HideText();
			}
		}
	}

	void ButtonPress03()
	{
		if( Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor  ) 
		{
			onOff = !onOff;
			if ( onOff ) {
				DspText();
				DisplayDebugInf03();
			} else {
				HideText();
			}
		}
	}

	void ButtonPress04()
	{
		if( Application.platform == RuntimePlatform.OSXEditor ||
		    Application.platform == RuntimePlatform.WindowsEditor  ) 
		{
			onOff = !onOff;
			if ( onOff ) {
				DspText();
				DisplayDebugInf04();
			} else {
				HideText();
			}	
		}
	}

	void HideText() 
	{
		textTitle.gameObject.SetActive( false );
		text01.gameObject.SetActive( false );
		text02.gameObject.SetActive( false );
		text03.gameObject.SetActive( false );
		text04.gameObject.SetActive( false );
		text05.gameObject.SetActive( false );
		text06.gameObject.SetActive( false );
		text07.gameObject.SetActive( false );
		text08.gameObject.SetActive( false );

		// Stops the self-rescheduling of DisplayDebugInf02 and DisplayDebugInf04; without it they
		// would keep rewriting the texts while hidden.
		CancelInvoke();
	}

	void DspText() 
	{
		textTitle.gameObject.SetActive( true );
		text01.gameObject.SetActive( true );
		text02.gameObject.SetActive( true );
		text03.gameObject.SetActive( true );
		text04.gameObject.SetActive( true );
		text05.gameObject.SetActive( true );
		text06.gameObject.SetActive( true );
		text07.gameObject.SetActive( true );
		text08.gameObject.SetActive( true );
	}


	void DisplayDebugInf01() {
		text01.text = "Fanqie level = " + GameDate.GetOnePcLv( 1 );
		text02.text = "Tudou level = " + GameDate.GetOnePcLv( 2);
		text03.text = "Luobo level = " + GameDate.GetOnePcLv( 3 );
		text04.text = "Yangcong level = " + GameDate.GetOnePcLv( 4);
		text05.text = "Mogu level = " + GameDate.GetOnePcLv( 5);
		text06.text = "Wandou level = " + GameDate.GetOnePcLv( 6);
		text07.text = "Qiezi level = " + GameDate.GetOnePcLv( 7);
		text08.text = "Lajiao level = " + GameDate.GetOnePcLv( 8);
	}

	void DisplayDebugInf02() {
		text01.text =  "level = " + GridsManage.Instance.levelIndex;
		text02.text = "level type = " + LevelMapData.Instance.CreateLevelType( GridsManage.Instance.levelIndex );
		text03.text =  "max score = " + ScoreManage.Instance.TotalScore;
		text04.text =  "now score = " + ScoreManage.Instance.NowScore;
		text05.text = "max hero Energy = " + HeroManage.Instance.TotalHeroEnergy;
		text06.text = "now hero Energy = " + HeroManage.Instance.NowHeroEnergy;
		// Only six values are shown here; the last two lines are blanked so earlier output does
		// not linger.
		text07.text = string.Empty;
		text08.text = string.Empty;
		// Calls itself again after 0.1 seconds, keeping the numbers current until HideText cancels
		// it.
		Invoke("DisplayDebugInf02", 0.1f);
	}

	/// <summary>
	/// Blanks all eight lines and does not reschedule; the title keeps its last text.
	/// </summary>
	void DisplayDebugInf03() {
		text01.text = string.Empty;
		text02.text = string.Empty;
		text03.text = string.Empty;
		text04.text = string.Empty;
		text05.text = string.Empty;
		text06.text = string.Empty;
		text07.text = string.Empty;
		text08.text = string.Empty;
	}

	void DisplayDebugInf04() {
		text01.text = string.Empty;
		text02.text = string.Empty;
		text03.text = string.Empty;
		text04.text = string.Empty;
		text05.text = string.Empty;
		text06.text = string.Empty;
		text07.text = string.Empty;
		text08.text = string.Empty;

		// Column header for the grid, labelling eight columns from 0 to 7.
		textTitle.text = "  0 1 2 3 4 5 6 7" ;

		string test = string.Empty;
		 
		// Builds one string per grid row; for example, row values 1, 0, 3 give "1 0 3 ". Rows
		// index testList, so rowNum must stay at or below its eight entries.
		for( int i = 0; i < SpriteManage.Instance.rowNum; i++ ) {
			for( int j = 0; j < SpriteManage.Instance.colNum; j++ ) {
				test = test + SpriteManage.Instance.levelData[i, j] + " ";
			}
			testList[i].text = test;
			test = string.Empty;
		}

		// Refreshes the grid view every 0.1 seconds, like DisplayDebugInf02.
		Invoke("DisplayDebugInf04", 0.1f);

	}

}
