// Stand-in for the Extended WPF Toolkit controls the client's pages use (BusyIndicator, DateTimeUpDown).
// Plain controls with no look of their own; the package is not served here.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum DateTimeFormat
    {
        FullDateTime,
        LongDate,
        LongTime,
        ShortDate,
        ShortTime
    }

    /// <summary>Hosts content and shows BusyContent over it while IsBusy is set.</summary>
    public class BusyIndicator : ContentControl
    {
        /// <summary>
        /// IsBusy and BusyContent are only stored, and nothing is drawn over the content, unlike
        /// the toolkit's overlay.
        /// </summary>
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register(nameof(IsBusy), typeof(bool), typeof(BusyIndicator), new PropertyMetadata(false));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register(nameof(BusyContent), typeof(object), typeof(BusyIndicator), new PropertyMetadata("Please wait..."));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }
    }

    /// <summary>Edits a date and time as text in the given Format.</summary>
    public class DateTimeUpDown : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(DateTime?), typeof(DateTimeUpDown),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateTimeUpDown)d).ShowValue()));

        public static readonly DependencyProperty FormatProperty =
            DependencyProperty.Register(nameof(Format), typeof(DateTimeFormat), typeof(DateTimeUpDown),
                new PropertyMetadata(DateTimeFormat.FullDateTime, (d, e) => ((DateTimeUpDown)d).ShowValue()));

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public DateTimeFormat Format
        {
            get { return (DateTimeFormat)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        protected override void OnLostFocus(RoutedEventArgs e)
        {
            base.OnLostFocus(e);
            // Typed text is parsed with the current culture only when focus leaves. Text that does
            // not parse is replaced by the last Value, and there are no up/down buttons.
            if (DateTime.TryParse(Text, out DateTime parsed)) Value = parsed;
            ShowValue();
        }

        private void ShowValue()
        {
            string pattern = Format == DateTimeFormat.ShortTime ? "t" : Format == DateTimeFormat.LongTime ? "T"
                : Format == DateTimeFormat.ShortDate ? "d" : Format == DateTimeFormat.LongDate ? "D" : "F";
            Text = Value.HasValue ? Value.Value.ToString(pattern) : string.Empty;
        }
    }
}
