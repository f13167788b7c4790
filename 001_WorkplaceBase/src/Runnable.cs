using System;

namespace Workplace.Base
{
    namespace Util
    {
        /// <summary>
        /// A piece of code that can be invoked and returns a value.
        /// </summary>
        /// <typeparam name="T">Type of return</typeparam>
        public interface Runnable<T>
        {
            /// <summary>
            /// Runs under the en-US culture when invoked through Workaround.InDefaultLocale.
            /// </summary>
            T Run();
        }
    }
}
