/*
 * Wraps a license-server client, reaching it over HTTP at a host and port taken from
 * Utilities.Common or later passed to Initialize, and turns its answers into simple results.
 */
using System;
using System.Collections.Generic;
using CylaLia.LicenseServer.Client.API;
using Ninject;

namespace Premium
{
  public class LicenseClient
  {
    IKernel kernel;
    LicenseServicePremiumClient client;
    public LicenseClient(IKernel kernel)
    {
      this.kernel = kernel;
      client = new LicenseServicePremiumClient(
                $"http://{Utilities.Common.LicSerAd}:{Utilities.Common.LicSerPr}");
    }

    public void Initialize(string url)
    {
      string[] xsarray = url.Split(':');
      client = new LicenseServicePremiumClient(
                $"http://{xsarray[0]}:{xsarray[1]}");
    }
    public bool LoadLicense(string file)
    {
      return (client.LoadLicenceFile(file) == "OK");
    }
    public bool HasConnection()
    {
      return client.HasConnection();
    }
    public string GetHKey()
    {
      return client.GetHardwareKey();
    }

    public bool CanUseAppProp { get; private set; }

    /// <summary>
    /// Access is allowed when the version is valid or a trial is running, and the result is kept in
    /// CanUseAppProp.
    /// </summary>
    public bool CanUseAppFunc(string version)
    {
      var valid = IsValid(version);
      var trial = IsTrial();
      CanUseAppProp = valid || trial;
      return CanUseAppProp;
    }
    public bool IsValid(string version)
    {
      // Any failure, such as a lost connection, counts as not valid, just as in IsTrial.
      try
      {
        return client.IsValid(version);
      }
      catch
      {
        return false;
      }
    }
    public int DaysLeft()
    {
      return client.DaysLeft();
    }
    public bool IsTrial()
    {
      try
      {
        return client.IsTrial();
      }
      catch
      {
        return false;
      }
    }
    public List<string> GetLegalVersions()
    {
      return client.GetLegalVersions();
    }
  }
}
