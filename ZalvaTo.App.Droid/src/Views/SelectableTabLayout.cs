/*
 * Tab layout that reports the position of the selected tab through the bindable SelectedSegment
 * property and raises PropertyChanged each time that property is set. The layout registers itself
 * as its own tab-selection listener.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Google.Android.Material.Tabs;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Views;

public class SelectableTabLayout : KiteTabLayout, TabLayout.IOnTabSelectedListener , INotifyPropertyChanged
{
    int _selectedSegment = default;
    bool _ignoreTabChange = false;

    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public SelectableTabLayout(Context context) : base(context)
    {
        SetupListener();
    }
    public SelectableTabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
    {
        SetupListener();
    }
    public int SelectedSegment
    {
        get
        {
            return _selectedSegment;
        }
        set
        {
            _selectedSegment = value;
            // Raises PropertyChanged on every set, including when the value does not change.
            OnPropertyChanged(nameof(SelectedSegment));
        }
    }

    void SetupListener()
    {
        // The flag is set during registration, so any selection callback fired while the listener
        // is added does not change SelectedSegment.
        _ignoreTabChange = true;
        AddOnTabSelectedListener(this);
        _ignoreTabChange = false;
    }

    public void OnTabReselected(TabLayout.Tab tab) { }
    public void OnTabUnselected(TabLayout.Tab tab) { }
    public void OnTabSelected(TabLayout.Tab tab)
    {
        // Only selection is tracked; reselecting or unselecting a tab leaves SelectedSegment
        // unchanged.
        if (!_ignoreTabChange)
            this.SelectedSegment = tab.Position;
    }

}
