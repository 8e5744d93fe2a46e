/*
 * Layout inflater factory that builds text-based widgets with a custom font. For each inflated
 * element it reads the first CustomFonts styleable attribute, and elements without it are left to
 * the inflater by returning null. Otherwise it creates the widget by reflection from a
 * per-instance name-to-type map. It then sets a typeface taken from a static cache, which
 * CreateTypeface fills on a miss by loading a font file from the app assets. Errors are written to
 * the console and become a null result rather than exceptions.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.InputMethodServices;
using Android.Util;
using Android.Views;
using Android.Widget;
using Object = Java.Lang.Object;

namespace ZalvaTo.App.Droid.Factories
{
    // read more about creating view factories for the Android platform here:
    // https://developer.android.com/reference/android/view/LayoutInflater.Factory
    public class FontManagerFactory : Object, LayoutInflater.IFactory
    {
        #region LayoutInflater.IFactory Impementation

        /// <summary>
        /// Returning null from this callback makes the inflater create the view itself. That
        /// happens for elements without the font attribute, for names outside CreateView's list,
        /// and on any exception.
        /// </summary>
        public View OnCreateView(string name, Context context, IAttributeSet attrs)
        {
            // Reads the CustomFonts attributes from the element's XML; index 0 is the first
            // attribute of that styleable.
            TypedArray ta = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);
            string typefaceValue = ta.GetString(0);

            if (typefaceValue == null)
                return null;

            try
            {
                var textView = CreateView(name, context, attrs);
                if (textView == null)
                {
                    return null;
                }

                Typeface typeface = ObtainTypeface(context, typefaceValue);
                // Normal style is passed, so weight and slant come from the chosen font file
                // rather than from a synthesized style.
                textView.SetTypeface(typeface, TypefaceStyle.Normal);
                // OR-ing keeps the existing paint flags and adds subpixel text positioning.
                textView.PaintFlags |= PaintFlags.SubpixelText;

                return textView;
            }
            catch (Exception exc)
            {
                System.Console.WriteLine($"{GetType().Name} - {exc.Message}");
            }

            return null;
        }

        /// <summary>
        /// Handles only the thirteen framework widget names listed. The element name must equal the
        /// simple class name, so a fully qualified or custom tag returns null.
        /// </summary>
        private TextView CreateView(string name, Context context, IAttributeSet attrs)
        {
            // Each name is added to the map the first time it is seen, so later inflations of the
            // same tag skip the switch.
            if (!m_TypeList.ContainsKey(name))
            {
                switch (name)
                {
                    case nameof(TextView):
                        m_TypeList.Add(name, typeof(TextView));
                        break;
                    case nameof(Button):
                        m_TypeList.Add(name, typeof(Button));
                        break;
                    case nameof(CheckedTextView):
                        m_TypeList.Add(name, typeof(CheckedTextView));
                        break;
                    case nameof(Chronometer):
                        m_TypeList.Add(name, typeof(Chronometer));
                        break;
                    case nameof(EditText):
                        m_TypeList.Add(name, typeof(EditText));
                        break;
                    case nameof(AutoCompleteTextView):
                        m_TypeList.Add(name, typeof(AutoCompleteTextView));
                        break;
                    case nameof(CheckBox):
                        m_TypeList.Add(name, typeof(CheckBox));
                        break;
                    case nameof(CompoundButton):
                        m_TypeList.Add(name, typeof(CompoundButton));
                        break;
                    case nameof(ExtractEditText):
                        m_TypeList.Add(name, typeof(ExtractEditText));
                        break;
                    case nameof(MultiAutoCompleteTextView):
                        m_TypeList.Add(name, typeof(MultiAutoCompleteTextView));
                        break;
                    case nameof(RadioButton):
                        m_TypeList.Add(name, typeof(RadioButton));
                        break;
                    case nameof(Switch):
                        m_TypeList.Add(name, typeof(Switch));
                        break;
                    case nameof(ToggleButton):
                        m_TypeList.Add(name, typeof(ToggleButton));
                        break;
                    default:
                        return null;
                }

            }

            // Invokes the mapped type's (Context, IAttributeSet) constructor so the element's XML
            // attributes are applied; the as cast yields null for anything that is not a TextView.
            return Activator.CreateInstance(m_TypeList[name], context, attrs) as TextView;
        }

        /// <summary>
        /// Serves typefaces from the static cache keyed by attribute value: the first view with
        /// rutledge_bold loads the file, and later views reuse the same object.
        /// </summary>
        public Typeface ObtainTypeface(Context context, string typefaceValue)
        {
            try
            {
                Typeface typeface;

                if (Typefaces.ContainsKey(typefaceValue))
                {
                    Typefaces.TryGetValue(typefaceValue, out typeface);
                }
                else
                {
                    typeface = CreateTypeface(context, typefaceValue);
                    Typefaces.Add(typefaceValue, typeface);
                }

                return typeface;
            }
            catch (Exception exc)
            {
                System.Console.WriteLine($"{GetType().Name} - {exc.Message}");
            }

            return null;
        }



        /// <summary>
        /// Maps each of the eight accepted attribute values to a FontStyle and builds the asset
        /// file name from it. For example, rutledge_lightItalic becomes Rutledge-LightItalic.ttf
        /// when the member prints as its name.
        /// </summary>
        public static Typeface CreateTypeface(Context context, string typefaceValue)
        {
            try
            {
                Typeface typeface;

                switch (typefaceValue)
                {
                    case "rutledge_bold":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.Bold}.ttf");
                        break;
                    case "rutledge_boldItalic":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.BoldItalic}.ttf");
                        break;
                    case "rutledge_light":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.Light}.ttf");
                        break;
                    case "rutledge_lightItalic":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.LightItalic}.ttf");
                        break;
                    case "rutledge_regular":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.Regular}.ttf");
                        break;
                    case "rutledge_regularItalic":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.RegularItalic}.ttf");
                        break;
                    case "rutledge_medium":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.Medium}.ttf");
                        break;
                    case "rutledge_mediumItalic":
                        typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{FontStyle.MediumItalic}.ttf");
                        break;
                    default:
                        // An unrecognized value throws here; the catch below logs it and the
                        // method returns null.
                        throw new System.ArgumentException("Unknown typeface attribute value " + typefaceValue);
                }

                return typeface;
            }
            catch (Exception exc)
            {
                System.Console.WriteLine($"{typeof(FontManagerFactory).Name} - {exc.Message}");
            }

            return null;
        }
        
        /// <summary>
        /// Skips the string mapping and puts the FontStyle straight into the file name. It neither
        /// reads nor fills the cache, so each call loads the font again.
        /// </summary>
        public static Typeface CreateTypeface(Context context, FontStyle typefaceValue)
        {
            try
            {
                Typeface typeface = Typeface.CreateFromAsset(context.Assets, $"Rutledge-{typefaceValue}.ttf");

                return typeface;
            }
            catch (Exception exc)
            {
                System.Console.WriteLine($"{typeof(FontManagerFactory).Name} - {exc.Message}");
            }

            return null;
        }
        
        #endregion

        #region Construction

        /// <summary>
        /// Per-factory map from element name to widget type, filled lazily by CreateView.
        /// </summary>
        private readonly Dictionary<string, System.Type> m_TypeList =
            new Dictionary<string, System.Type>();

        /// <summary>
        /// Shared by every factory instance; 16 is only the initial capacity, not a limit.
        /// </summary>
        private static readonly Dictionary<string, Typeface> Typefaces =
            new Dictionary<string, Typeface>(16);

        #endregion
    }
}
