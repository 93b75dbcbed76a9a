/*
 * Holds a cached view of the license reported through a ProtoHelper: days left, a status mapped
 * into the local LicenseType, and the product name. The constructor fetches once. RefreshData
 * fetches again and overwrites all three fields. Every other member only reads those cached
 * values, so a caller must call RefreshData to see a change.
 */
using System;

namespace velletec
{
    class License
    {
        #region Fields

        public enum LicenseType { None, Demo, Full }

        private GuardxCsLib.ProtoHelper protoHelper;
        private int daysleft;
        private LicenseType status;
        private string product;

        #endregion

        /*================================================*/
        #region Properties

        public int Daysleft
        {
            get { return daysleft; }
        }

        public LicenseType Status
        {
            get { return status; }
        }
        #endregion

        /*================================================*/
        #region Methoden

        /// <summary>
        /// Konstruktor
        /// </summary>
        public License(GuardxCsLib.ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
            // Called here so that Status, Daysleft and the predicates hold fetched values as soon
            // as the object exists.
            RefreshData();
        }

        public void RefreshData()
        {
            // All three values arrive as out parameters, so each call replaces the previous
            // daysleft and product as well as the status.
            protoHelper.GetDorleriaLicense(out daysleft, out command.DORLERIALicenseInfo.Types.LicenseType licenseType, out product);
            switch (licenseType)
            {
                case command.DORLERIALicenseInfo.Types.LicenseType.Demo:
                    status = LicenseType.Demo; break;
                case command.DORLERIALicenseInfo.Types.LicenseType.Full:
                    status = LicenseType.Full; break;
                // Any service value other than Demo or Full ends up as None, so IsNoLicense also
                // covers unknown license types.
                default:
                    status = LicenseType.None; break;
            }

        }

        /// <summary>
        /// User hat Vollversion
        /// </summary>
        public bool IsFullLicense()
        {
            return (status == LicenseType.Full);
        }

        /// <summary>
        /// User hat Testversion
        /// </summary>
        public bool IsDemoLicense()
        {
            return (status == LicenseType.Demo);
        }

        /// <summary>
        /// User hat keine Lizenz
        /// </summary>
        public bool IsNoLicense()
        {
            return (status == LicenseType.None);
        }

        public bool IsMSAV()
        {
            // The comparison ignores case. A null product compares as less than any string, so it
            // gives false here and in IsDORLERIA.
            return (String.Compare(product, "MSAV", true) == 0);
        }

        /// <summary>
        /// Uses the same case-insensitive match as IsMSAV, so "dorleria" also counts.
        /// </summary>
        public bool IsDORLERIA()
        {
            return (String.Compare(product, "DORLERIA", true) == 0);
        }

        #endregion
    }
}
