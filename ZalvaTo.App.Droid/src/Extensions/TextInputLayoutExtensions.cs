/*
 * Hides a TextInputLayout's error text view from accessibility services. It reads the private
 * "mErrorView" field through Java reflection, marks that view as not important for accessibility
 * and clears its content description.
 */
using System;
using Android.Views;
using Android.Widget;
using Google.Android.Material.TextField;
using Java.Lang.Reflect;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class TextInputLayoutExtensions
    {
        public static void RemoveErrorAccessibilityMessage(this TextInputLayout textInputLayout)
        {
            try
            {
                Field field = textInputLayout.Class.GetDeclaredField("mErrorView");

                field.Accessible = true;
                var errorView = (TextView)field.Get(textInputLayout);
                // A null error view leaves everything unchanged.
                if (errorView != null)
                {
                    errorView.ImportantForAccessibility = ImportantForAccessibility.No;
                    errorView.ContentDescription = string.Empty;
                }
            }
            catch (Exception e)
            {
                // Failures, such as the field not being found, are only written to the console.
                System.Console.WriteLine(e.Message);
            }
        }
    }
}
