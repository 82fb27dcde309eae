namespace ZENVEREN.TerminalEPTE
{
    /// <summary>
    /// Tlačidlo hornej lišty (Snímanie, Jedáleň, Nastavenia...); vzhľad a správanie má
    /// z tlačidla záložky ToolbarButton.
    /// </summary>
    public class ToolbarButtonUp : ToolbarButton
    {
    }
}
