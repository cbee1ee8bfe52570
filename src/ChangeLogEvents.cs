namespace PRIROVEL.ValriLix.Domain
{
    /// <summary>
    /// Event ids that EServices writes to the change log, numbered apart from the ids the other
    /// classes log (Profile 1000s, 2003, TemporaryPassword 4000s, ProfileServices 5000s).
    /// </summary>
    public static class ChangeLogEvents
    {
        public const int EService_AddNew = 3000;
        public const int EService_Update = 3001;
        public const int Eservice_GetAll = 3002;
        public const int Eservice_Delete = 3003;
    }
}
