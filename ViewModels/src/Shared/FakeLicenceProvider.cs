/*
 * Implements ILicenceProvider with fixed answers and no licence checks: evaluation mode, logged
 * into both modules, module 2 not activated, login and refresh always succeed with empty text.
 * CustomerName, ExpirationDate, SessionInfos and Status are never assigned, so they stay null.
 */
using System.Collections.Generic;
using SydeNo.Licence;


namespace ViewModels.Shared
{
    public class FakeLicenceProvider:ILicenceProvider
    {
        public bool IsEvaluation => true;


        public string CustomerName { get; }
        public string ExpirationDate { get; }

        public bool IsLoggedModule2 => true;
        public bool IsModule2Activated => false;

        public bool IsLoggedScage => true;
		  public ISessionInfo SessionInfos { get; }

		  public string Status { get; }

		  public ILicence CurrentLicence
        {
            get;
            set;
        }

		  /// <summary>
		  /// A new empty list is built on each read, so items added to it are lost.
		  /// </summary>
		  public List<ILicence> Licences => new List<ILicence>();
		  public string LogIn ( ILicence licence )
        {
            return "";
        }

        public void LogOut()
        {
            
        }

		  public void LogOutModule2()
        {
        }

		  public void RefreshLicences( out string error )
        {
            error = "";
        }

        public bool TryLogInModule2()
        {
            return true;
        }
    }
}
