using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Xunit;

public class PublisherTrustTests
{
    private const string Refused = "Сертификат издателя не прошёл проверку.";
    private const string OutOfDate = "Срок сертификата Brirotro истёк или ещё не начался. Скачайте актуальную версию.";
    private const string TooBroad = "Сертификат Brirotro должен разрешать только подпись программ и не быть центром сертификации.";
    private const string CodeSigning = "basicConstraints=critical,CA:FALSE\nkeyUsage=critical,digitalSignature\nextendedKeyUsage=codeSigning\n";

    // A self-signed certificate made by openssl with the given extensions; with its private key, if asked.
    private static X509Certificate2 Make(string extensions, int days = 30, bool withKey = false)
    {
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        File.WriteAllText(Path.Combine(folder, "e.cnf"), extensions);
        int exitCode;
        Programs.Run("bash", "-c \"cd " + folder + " && openssl req -new -newkey rsa:2048 -nodes -keyout k.pem -subj /CN=Brirotro -out r.csr"
            + " && openssl x509 -req -in r.csr -signkey k.pem -days " + days + " -extfile e.cnf -out c.pem"
            + (withKey ? " && openssl pkcs12 -export -legacy -in c.pem -inkey k.pem -passout pass: -out c.pfx" : "") + "\"", out exitCode);
        Assert.Equal(0, exitCode);
        var certificate = withKey ? new X509Certificate2(Path.Combine(folder, "c.pfx"), "") : new X509Certificate2(Path.Combine(folder, "c.pem"));
        Directory.Delete(folder, true);
        return certificate;
    }

    private static string Refusal(X509Certificate2 certificate, string hash = null)
    {
        return Assert.Throws<InvalidOperationException>(() => PublisherTrust.Validate(certificate, hash ?? PublisherTrust.Hash(certificate.RawData))).Message;
    }

    [Fact]
    public void ExampleRefusesWithoutTheEmbeddedCertificate()
    {
        int exitCode;
        Assert.Equal("Установщик не содержит сертификат издателя.", Programs.Run(Path.Combine(Programs.Bin, "PublisherTrustExample.exe"), "", out exitCode));
        Assert.Equal(1, exitCode);
    }

    [Fact]
    public void ValidateAcceptsOnlyTheMatchingCodeSigningCertificate()
    {
        X509Certificate2 certificate = Make(CodeSigning);
        PublisherTrust.Validate(certificate, PublisherTrust.Hash(certificate.RawData));
        Assert.Equal(Refused, Refusal(certificate, new string('0', 64)));
        Assert.Equal(Refused, Refusal(Make(CodeSigning, withKey: true)));
    }

    [Fact]
    public void ValidateRefusesExpiredOrBroaderCertificates()
    {
        Assert.Equal(OutOfDate, Refusal(Make(CodeSigning, days: -1)));
        Assert.Equal(TooBroad, Refusal(Make(CodeSigning.Replace("CA:FALSE", "CA:TRUE"))));
        Assert.Equal(TooBroad, Refusal(Make(CodeSigning.Replace("digitalSignature", "digitalSignature,keyEncipherment"))));
        Assert.Equal(TooBroad, Refusal(Make(CodeSigning.Replace("codeSigning", "codeSigning,serverAuth"))));
    }
}
