using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidX.AppCompat.Content.Res;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.Buttons
{
	/// <summary>
	/// Base for app buttons; subclasses pick resources in SetColors, and every constructor applies
	/// them through Init.
	/// </summary>
	public abstract class SMAButtonBase : Android.Widget.Button
    {
        /// <summary>
        /// The resource id to the color list that will be applied to this button, used in SetColors.
        /// </summary>
        protected int textColorListResource = Resource.Color.button_default_text_selector;

        /// <summary>
        /// The resource id to the background drawable that will be applied to this button, used in SetColors. This is the version of the resource used on anroid API level 21+.
        /// </summary>
        protected int backgroundCompatibleResource = Resource.Drawable.button_default_background_compatible;

        /// <summary>
        /// The resource id to the background drawable that will be applied to this button, used in SetColors. This is the version of the resource used on anroid versions before API level 21.
        /// </summary>
        protected int backgroundLegacyDarkResource = Resource.Drawable.button_default_background_legacy;

        /// <summary>
        /// The resource id to the background drawable that will be applied to this button, used in SetColors. This is the version of the resource used on anroid versions before API level 21.
        /// </summary>
        protected int backgroundLegacyLightResource = Resource.Drawable.button_default_background_legacy;

        protected SMAButtonBase(Context context) : base(context)
        {
            Init();
        }

        protected SMAButtonBase(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init();
        }

        protected SMAButtonBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
            Init();
        }

        protected SMAButtonBase(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
            Init();
        }

        protected SMAButtonBase(System.IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
            Init();
        }

        /// <summary>
        /// SetColors must run before SetStyle, because SetStyle reads the resource fields that
        /// SetColors assigns.
        /// </summary>
        private void Init()
        {
            SetColors();
            SetStyle();
        }

        private void SetStyle()
        {
            // StateListAnimator exists only from API 21, so older versions skip this.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                // Disable default shadow using the theme.
                StateListAnimator = null;
            }

            var textColors = ContextCompat.GetColorStateList(Context, textColorListResource);

            // A missing color list leaves the inherited text color in place rather than clearing
            // it.
            if (textColors != null)
            {
                SetTextColor(textColors);
            }

            Background = AppCompatResources.GetDrawable(Context, GetBackgroundResource());

            // The dimension is already in pixels, so Px avoids scaling it a second time.
            SetTextSize(ComplexUnitType.Px, Resources.GetDimension(Resource.Dimension.text_normal));
            var typeface = ResourcesCompat.GetFont(Context, Resource.Font.cookielight);
            SetTypeface(typeface, TypefaceStyle.Normal);

            // Disable automatic capitalization of text.
            SetAllCaps(false);
        }

        /// <summary>
        /// Picks the background by KiteUtility's support type: Legacy uses the dark resource,
        /// LegacyD the light one, anything else the compatible drawable.
        /// </summary>
        private int GetBackgroundResource()
        {
            switch (KiteUtility.GetResourceSupportType(Context))
            {
                case KiteUtility.ResourceSupportType.Legacy:
                    return backgroundLegacyDarkResource;
                case KiteUtility.ResourceSupportType.LegacyD:
                    return backgroundLegacyLightResource;
                default:
                    return backgroundCompatibleResource;
            }
        }

        /// <summary>
        /// Allows base class instances to overriding with additional colors
        /// </summary>
        protected abstract void SetColors();
    }
}
