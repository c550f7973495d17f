#pragma warning disable 1591

namespace SCODIAC
{
	/// <summary>
	///  Resource Helper: the part of the build's generated class that Resource.Designer.cs lacks. The
	///  Android build would link these from Resources/; here they are written by hand from them.
	/// </summary>
	public partial class Resource
	{
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7F070000
			public const int Ccolor = 2131165184;
			
			// aapt resource value: 0x7F070001
			public const int color_choose = 2131165185;
			
			// aapt resource value: 0x7F070002
			public const int color_chooser = 2131165186;
			
			// aapt resource value: 0x7F070003
			public const int color_chooser3 = 2131165187;
			
			// aapt resource value: 0x7F070004
			public const int colorchooser = 2131165188;
			
			// aapt resource value: 0x7F070005
			public const int Icon2 = 2131165189;
			
			// aapt resource value: 0x7F070006
			public const int icon_color_r2 = 2131165190;
		}
		
		public partial class Id
		{
			
			// aapt resource value: 0x7F080000
			public const int Camera = 2131230720;
			
			// aapt resource value: 0x7F080001
			public const int Gallery = 2131230721;
			
			// aapt resource value: 0x7F080002
			public const int M1 = 2131230722;
			
			// aapt resource value: 0x7F080003
			public const int M2 = 2131230723;
			
			// aapt resource value: 0x7F080004
			public const int M3 = 2131230724;
			
			// aapt resource value: 0x7F080005
			public const int M4 = 2131230725;
			
			// aapt resource value: 0x7F080006
			public const int M5 = 2131230726;
			
			// aapt resource value: 0x7F080007
			public const int M6 = 2131230727;
			
			// aapt resource value: 0x7F080008
			public const int M7 = 2131230728;
			
			// aapt resource value: 0x7F080009
			public const int M8 = 2131230729;
		}
		
		public partial class Layout
		{
			
			// aapt resource value: 0x7F0B0000
			public const int activity_main = 2131427328;
			
			// aapt resource value: 0x7F0B0001
			public const int activity_metod_chooser = 2131427329;
		}
		
		public partial class Styleable
		{
			
			public static int[] ActionBar;
			
			public static int[] ActionBarLayout;
			
			public static int[] ActionMenuItemView;
			
			public static int[] ActionMenuView;
			
			public static int[] ActionMode;
			
			public static int[] ActivityChooserView;
			
			public static int[] AlertDialog;
			
			public static int[] AnimatedStateListDrawableCompat;
			
			public static int[] AnimatedStateListDrawableItem;
			
			public static int[] AnimatedStateListDrawableTransition;
			
			public static int[] AppBarLayout;
			
			public static int[] AppBarLayoutStates;
			
			public static int[] AppBarLayout_Layout;
			
			public static int[] AppCompatImageView;
			
			public static int[] AppCompatSeekBar;
			
			public static int[] AppCompatTextHelper;
			
			public static int[] AppCompatTextView;
			
			public static int[] AppCompatTheme;
			
			public static int[] BottomAppBar;
			
			public static int[] BottomNavigationView;
			
			public static int[] BottomSheetBehavior_Layout;
			
			public static int[] ButtonBarLayout;
			
			public static int[] CardView;
			
			public static int[] Chip;
			
			public static int[] ChipGroup;
			
			public static int[] CollapsingToolbarLayout;
			
			public static int[] CollapsingToolbarLayout_Layout;
			
			public static int[] ColorStateListItem;
			
			public static int[] CompoundButton;
			
			public static int[] CoordinatorLayout;
			
			public static int[] CoordinatorLayout_Layout;
			
			public static int[] DesignTheme;
			
			public static int[] DrawerArrowToggle;
			
			public static int[] FloatingActionButton;
			
			public static int[] FloatingActionButton_Behavior_Layout;
			
			public static int[] FlowLayout;
			
			public static int[] FontFamily;
			
			public static int[] FontFamilyFont;
			
			public static int[] ForegroundLinearLayout;
			
			public static int[] GradientColor;
			
			public static int[] GradientColorItem;
			
			public static int[] LinearLayoutCompat;
			
			public static int[] LinearLayoutCompat_Layout;
			
			public static int[] ListPopupWindow;
			
			public static int[] MaterialButton;
			
			public static int[] MaterialCardView;
			
			public static int[] MaterialComponentsTheme;
			
			public static int[] MediaRouteButton;
			
			public static int[] MenuGroup;
			
			public static int[] MenuItem;
			
			public static int[] MenuView;
			
			public static int[] NavigationView;
			
			public static int[] PopupWindow;
			
			public static int[] PopupWindowBackgroundState;
			
			public static int[] RecycleListView;
			
			public static int[] RecyclerView;
			
			public static int[] ScrimInsetsFrameLayout;
			
			public static int[] ScrollingViewBehavior_Layout;
			
			public static int[] SearchView;
			
			public static int[] Snackbar;
			
			public static int[] SnackbarLayout;
			
			public static int[] Spinner;
			
			public static int[] StateListDrawable;
			
			public static int[] StateListDrawableItem;
			
			public static int[] SwitchCompat;
			
			public static int[] TabItem;
			
			public static int[] TabLayout;
			
			public static int[] TextAppearance;
			
			public static int[] TextInputLayout;
			
			public static int[] ThemeEnforcement;
			
			public static int[] Toolbar;
			
			public static int[] View;
			
			public static int[] ViewBackgroundHelper;
			
			public static int[] ViewStubCompat;
		}
	}
}
#pragma warning restore 1591
