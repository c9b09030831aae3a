namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.ObjectStates
{
    /// <summary>
    /// The panel state listener.
    /// </summary>
    public interface IPanelStateListener
    {
        /// <summary>
        /// Updates the panel power state.
        /// </summary>
        /// <param name="power">
        /// The power.
        /// </param>
        void PanelPowerStateChanged(string power);

        /// <summary>
        /// Updates the panel keypad display.
        /// </summary>
        /// <param name="keypadText">
        /// The keypad text.
        /// </param>
        void KeypadTextUpdate(string keypadText);

        /// <summary>
        /// Updates some panel details.
        /// </summary>
        /// <param name="synevioPanel">
        /// The panel.
        /// </param>
        void PanelDetailsChanged(
            SynevioPanel synevioPanel);
    }
}
