//共用管理讀取狀態的介面, 减少code
//可以快速达到 計數
public abstract class PanelBaseLoadControl : UIBasePanelControl
{
    /// <summary>
    /// Counts outstanding Open calls: only the first Open shows the panel, and hiding waits until
    /// every Open has been matched by a Close.
    /// </summary>
    private int _count;

    public PanelBaseLoadControl()
        : base(true)
    {
        _count = 0;
    }

    public void Open()
    {
        // show UI
        if (_count == 0)
        {
            Show();
        }

        _count++;
    }

    public void Close()
    {
        _count--;

        // disable UI
        if (_count <= 0)
        {
            Hide();
            // Surplus Close calls are clamped back to zero, so the next Open still shows the
            // panel.
            _count = 0;
        }
    }
}
