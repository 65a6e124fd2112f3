using System;

namespace CaldaTo
{
    public class ProgramException : Exception
    {
        private readonly int code;

        public ProgramException(string message, int code) : base(message)
        {
            this.code = code;
        }

        public int ExceptionCode()
        {
            return code;
        }
    }
}
