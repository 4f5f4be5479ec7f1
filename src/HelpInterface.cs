/*
 * Lazily built singleton that holds screen rectangles shared by the controls. One is the full
 * screen less Interface.bannerSizeY in height. The other is a button-sized rect 10 pixels in from
 * the top-right corner.
 */
using UnityEngine; 

	
	public class HelpInterface
	{
		private static HelpInterface _instance;
		
		public Rect fullScreen;
		public Rect rightTopButton;
		
		// singleton
		private HelpInterface()
		{
			fullScreen = new Rect(0,
									0,
									Screen.width,
									Screen.height - Interface.bannerSizeY);
			
			rightTopButton = new Rect(Screen.width - Interface.defaultButtonSizeX - 10,
										10,
										Interface.defaultButtonSizeX,
										Interface.defaultButtonSizeY);
			
		}
		
		/// <summary>
		/// Screen size is read only on first access, so later resizes are not picked up.
		/// </summary>
		private static HelpInterface Instance
		{
			get 
			{
				if (_instance == null)
				{
					_instance = new HelpInterface();
					return _instance;
				}
				else
				{ 
					return _instance;
				}
			}
		}
		public static Rect FullScreen
		{
			get{return Instance.fullScreen;}
		}
		public static Rect RightTopButton
		{
			get{return Instance.rightTopButton;}
		}
	}
