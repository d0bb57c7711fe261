/*
 * Carries six strings in two sets of three: a subject name, a certificate file name and a
 * passphrase file name. The first set is for the root certificate and the second for the server
 * certificate, in the order the constructor takes them.
 */
namespace NoahServerService.TLS {
  using System.Security.Cryptography.X509Certificates;

  internal class PrivateCAConfig {
    private string rootSubjectName, rootFilename, rootPassphraseFilename;
    private string srvCertSubjectName, srvCertFilename, srvCertPassphraseFilename;

    public PrivateCAConfig(string rootSubjectName, string rootFilename, string rootPassphraseFilename,
        string srvCertSubjectName, string srvCertFilename, string srvCertPassphraseFilename) {
    }

    internal string RootSubjectName {
      get {
        return null;
      }
    }

    internal string RootFilename {
      get {
        return null;
      }
    }

    internal string RootPassphraseFilename {
      get {
        return null;
      }
    }

    internal string SrvCertSubjectName {
      get {
        return null;
      }
    }

    internal string SrvCertFilename {
      get {
        return null;
      }
    }

    internal string SrvCertPassphraseFilename {
      get {
        return null;
      }
    }
  }
}
