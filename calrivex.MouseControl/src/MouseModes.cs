namespace calrivex.MouseControl
{
    /// <summary>
    /// How Screens turns a pen stroke into mouse buttons.
    /// </summary>
    public enum MouseModes
    {
        /// <summary>Pen down / up press and release the button (a still long press is a right click).</summary>
        DOWNUP
    }
}
