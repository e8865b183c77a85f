namespace CRMAdminDashboard
{
    /// <summary>
    /// A tool form opened from FormLogin. ParentClose closes it without logging out; Close closes
    /// it as the user does, which ends the session.
    /// </summary>
    public interface IUtilityForm
    {
        void ParentClose();
        void Close();
    }
}
