using System;

namespace BellaVia.Storage
{
    public sealed class SpecialGuids
    {
        private SpecialGuids()
        {
            // do nothing
        }

        public static Guid HeaderFooterSessionGuid
        {
            get
            {
                return s_HeaderFooterSessionGuid;
            }
        }

        /// <summary>
        /// The standard Guid for finding the headerfooter repository.
        /// </summary>
        private static Guid s_HeaderFooterSessionGuid = new Guid("00000001-0000-0000-0100-000000000000");
    }
}
