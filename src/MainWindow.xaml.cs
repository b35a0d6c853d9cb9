/*
 * Lets the user drag the chrome image across the canvas onto targets: entering lock1 while
 * dragging flips history recording through GoogleChromeHistory, and entering clear wipes the
 * history. The isChromeMouseDown flag is the only drag state. It is set on press and cleared on
 * release, on a target hit or on leaving the canvas, and every end of a drag animates the image
 * back to its home spot.
 */
namespace ChromeHistoryDisabler;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : System.Windows.Window
{
    public MainWindow()
    {
        InitializeComponent();
    }

    private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e)
    {
        RefreshToggleLabel();
    }

    /// <summary>
    /// Shows the lock image and offers to disable when recording is on, and the unlock image
    /// otherwise. It is called again after each toggle so the label follows the files.
    /// </summary>
    private void RefreshToggleLabel()
    {
        if (GoogleChromeHistory.IsEnabled)
        {
            this.lock1.ToolTip = "Disable History";
            this.lock1.Source = (System.Windows.Media.ImageSource)Resources["lock"];
        }
        else
        {
            this.lock1.ToolTip = "Enable History";
            this.lock1.Source = (System.Windows.Media.ImageSource)Resources["unlock"];
        }
    }

    /// <summary>
    /// The home position is left 99, top 32. FillBehavior.Stop drops the animated value when the
    /// animation ends, so each Completed handler writes 99 or 32 as the base value; without it the
    /// image would jump back to where the drag left it.
    /// </summary>
    private void ResetChromePosition()
    {
        var topAnim = new System.Windows.Media.Animation.DoubleAnimation(32, new System.Windows.Duration(System.TimeSpan.FromMilliseconds(400))) { FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop };
        topAnim.Completed += (sender, e) => { System.Windows.Controls.Canvas.SetTop(this.chrome, 32); };
        this.chrome.BeginAnimation(System.Windows.Controls.Canvas.TopProperty, topAnim);

        var leftAnim = new System.Windows.Media.Animation.DoubleAnimation(99, new System.Windows.Duration(System.TimeSpan.FromMilliseconds(400))) { FillBehavior = System.Windows.Media.Animation.FillBehavior.Stop };
        leftAnim.Completed += (sender, e) => { System.Windows.Controls.Canvas.SetLeft(this.chrome, 99); };
        this.chrome.BeginAnimation(System.Windows.Controls.Canvas.LeftProperty, leftAnim);
    }

    private bool isChromeMouseDown = false;

    private void chrome_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        isChromeMouseDown = true;
    }

    private void chrome_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (isChromeMouseDown)
        {
            var pos = e.GetPosition(this.canvas);
            // The 16 offsets put the image's top-left 16 units above and left of the pointer, so a
            // pointer at (100,50) places it at (84,34).
            System.Windows.Controls.Canvas.SetLeft(this.chrome, pos.X - 16);
            System.Windows.Controls.Canvas.SetTop(this.chrome, pos.Y - 16);
        }
    }

    private void chrome_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
        isChromeMouseDown = false;
        this.ResetChromePosition();
    }

    private void lock1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (this.isChromeMouseDown)
        {
            // The current state is read first and then flipped, and the label is refreshed only
            // after the files have changed.
            if (GoogleChromeHistory.IsEnabled)
            {
                GoogleChromeHistory.Disable();
            }
            else
            {
                GoogleChromeHistory.Enable();
            }
            RefreshToggleLabel();
            this.ResetChromePosition();
            // Clearing the flag ends the drag, so later moves stop dragging the image and entering
            // a target again does nothing.
            this.isChromeMouseDown = false;
        }
    }

    private void clear_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
    {
        if (this.isChromeMouseDown)
        {
            GoogleChromeHistory.Clear();
            this.ResetChromePosition();
            this.isChromeMouseDown = false;
        }
    }

    private void canvas_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
    {
        // Leaving the canvas counts as a drop on no target: the image returns home and nothing
        // changes on disk.
        if (isChromeMouseDown)
        {
            ResetChromePosition();
            isChromeMouseDown = false;
        }
    }
}
