// Stand-in for the docking layout of Dirkster.AvalonDock (Xceed.Wpf.AvalonDock), which no registry
// reachable here serves. A small working replacement with the members PopRecon calls: panels lay
// their children out in their orientation, each anchorable shows its title over its content, and
// the document pane shows its documents as closable tabs. No floating, docking or saved layouts.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/avalondock", "Xceed.Wpf.AvalonDock.Layout")]

namespace Xceed.Wpf.AvalonDock
{
    public class DockingManager : Border
    {
    }
}

namespace Xceed.Wpf.AvalonDock.Layout
{
    public class LayoutRoot : Border
    {
    }

    public class LayoutDocumentPaneGroup : Border
    {
    }

    /// <summary>
    /// Gives each child a row (vertical) or a column (horizontal): an anchorable pane takes its
    /// DockHeight or DockWidth, and every other child shares the rest.
    /// </summary>
    public class LayoutPanel : Grid
    {
        public Orientation Orientation { get; set; }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            for (int i = 0; i < Children.Count; i++)
            {
                LayoutAnchorablePane pane = Children[i] as LayoutAnchorablePane;
                if (Orientation == Orientation.Horizontal)
                {
                    ColumnDefinitions.Add(new ColumnDefinition { Width = pane != null ? pane.DockWidth : new GridLength(1, GridUnitType.Star) });
                    SetColumn(Children[i], i);
                }
                else
                {
                    RowDefinitions.Add(new RowDefinition { Height = pane != null ? pane.DockHeight : new GridLength(1, GridUnitType.Star) });
                    SetRow(Children[i], i);
                }
            }
        }
    }

    public class LayoutAnchorablePane : TabControl
    {
        public GridLength DockWidth { get; set; } = new GridLength(1, GridUnitType.Star);
        public GridLength DockHeight { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class LayoutAnchorable : TabItem
    {
        public string Title { get { return Header as string; } set { Header = value; } }
        public bool CanClose { get; set; }
    }

    public class LayoutDocumentPane : TabControl
    {
        public ItemCollection Children { get { return Items; } }
    }

    /// <summary>
    /// A tab whose header holds the title and a close button. Close() takes the document out of
    /// its pane and raises Closed; the document can be added to a pane again afterwards.
    /// </summary>
    public class LayoutDocument : TabItem
    {
        private readonly TextBlock _title = new TextBlock { Margin = new Thickness(0, 0, 6, 0) };

        public event EventHandler Closed;

        public LayoutDocument()
        {
            Button closeButton = new Button { Content = "x", Padding = new Thickness(3, 0, 3, 0) };
            closeButton.Click += (sender, e) => Close();
            StackPanel header = new StackPanel { Orientation = Orientation.Horizontal };
            header.Children.Add(_title);
            header.Children.Add(closeButton);
            Header = header;
        }

        public string Title { get { return _title.Text; } set { _title.Text = value; } }

        public bool IsActive { get { return IsSelected; } set { IsSelected = value; } }

        public void Close()
        {
            LayoutDocumentPane pane = Parent as LayoutDocumentPane;
            if (pane != null)
            {
                pane.Items.Remove(this);
            }
            Closed?.Invoke(this, EventArgs.Empty);
        }
    }
}
