namespace allatia.taskUtils
{
    /// <summary>Progress and cancel state of the running long task, shared with the frame.</summary>
    public static class Singleton
    {
        public static bool CancelPressed;
        public static int TaskCount;
        public static int TasksDone;
        public static string TaskLabel1 = "";
        public static string TaskLabel2 = "";

        public static void InitSingleton()
        {
            Clear();
        }

        public static void Clear()
        {
            CancelPressed = false;
            TaskCount = 0;
            TasksDone = 0;
            TaskLabel1 = "";
            TaskLabel2 = "";
        }
    }
}
