// Stand-in for IntegerUpDown of Extended.Wpf.Toolkit (Xceed.Wpf.Toolkit), which no registry
// reachable here serves. A small working replacement with the members PopRecon calls: a text box
// with up and down buttons whose value the user can type or step, kept within Minimum..Maximum.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public class IntegerUpDown : UserControl
    {
        private readonly TextBox _text = new TextBox { VerticalContentAlignment = VerticalAlignment.Center };
        private int? _value;
        private int _minimum = int.MinValue;
        private int _maximum = int.MaxValue;

        /// <summary>
        /// A plain CLR event here, whereas in the toolkit ValueChanged is a routed event, so
        /// handlers on parent elements are never reached.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<object> ValueChanged;

        public IntegerUpDown()
        {
            RepeatButton up = new RepeatButton { Content = "▲", FontSize = 7 };
            RepeatButton down = new RepeatButton { Content = "▼", FontSize = 7 };
            // Each click steps by a fixed 1, counting an empty value as 0, whereas the toolkit
            // steps by its Increment property.
            up.Click += (sender, e) => Value = (Value ?? 0) + 1;
            down.Click += (sender, e) => Value = (Value ?? 0) - 1;
            _text.LostFocus += (sender, e) => commitText();
            _text.KeyDown += (sender, e) => { if (e.Key == Key.Enter) commitText(); };

            Grid buttons = new Grid();
            buttons.RowDefinitions.Add(new RowDefinition());
            buttons.RowDefinitions.Add(new RowDefinition());
            Grid.SetRow(down, 1);
            buttons.Children.Add(up);
            buttons.Children.Add(down);
            DockPanel.SetDock(buttons, Dock.Right);
            DockPanel panel = new DockPanel();
            panel.Children.Add(buttons);
            panel.Children.Add(_text);
            Content = panel;
        }

        public int Minimum { get { return _minimum; } set { _minimum = value; Value = _value; } }

        public int Maximum { get { return _maximum; } set { _maximum = value; Value = _value; } }

        /// <summary>
        /// A plain property here, unlike the toolkit's dependency property, so bindings and styles
        /// cannot set it.
        /// </summary>
        public int? Value
        {
            get { return _value; }
            set
            {
                int? oldValue = _value;
                _value = value.HasValue ? System.Math.Min(System.Math.Max(value.Value, _minimum), _maximum) : value;
                _text.Text = _value.ToString();
                if (oldValue != _value)
                {
                    ValueChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<object>(oldValue, _value));
                }
            }
        }

        private void commitText()
        {
            int typed;
            Value = int.TryParse(_text.Text, out typed) ? typed : _value;
        }
    }
}
