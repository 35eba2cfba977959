using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows.Forms;

internal static class PublisherTrust
{
    private const string ExpectedSha256 = "6D79A3E22DDC14B74C0827BB849866EF5A2E9951A9217171880C03D7A04D1E48";
    internal static string Hash(byte[] bytes){ using(SHA256 sha=SHA256.Create()){ return BitConverter.ToString(sha.ComputeHash(bytes)).Replace("-",""); } }
    internal static void Validate(X509Certificate2 certificate,string expectedHash)
    {
        if(Hash(certificate.RawData)!=expectedHash || certificate.HasPrivateKey || certificate.Subject!=certificate.Issuer)
            throw new InvalidOperationException("Сертификат издателя не прошёл проверку.");
        if(DateTime.UtcNow<certificate.NotBefore.ToUniversalTime() || DateTime.UtcNow>certificate.NotAfter.ToUniversalTime())
            throw new InvalidOperationException("Срок сертификата Brirotro истёк или ещё не начался. Скачайте актуальную версию.");
        bool basic=false,key=false,eku=false;
        foreach(X509Extension extension in certificate.Extensions)
        {
            if(extension.Oid.Value=="2.5.29.19"){ var basicConstraints=new X509BasicConstraintsExtension(extension,extension.Critical); basic=!basicConstraints.CertificateAuthority; }
            if(extension.Oid.Value=="2.5.29.15"){ var keyUsage=new X509KeyUsageExtension(extension,extension.Critical); key=(keyUsage.KeyUsages==X509KeyUsageFlags.DigitalSignature); }
            if(extension.Oid.Value=="2.5.29.37"){ var enhanced=new X509EnhancedKeyUsageExtension(extension,extension.Critical); eku=enhanced.EnhancedKeyUsages.Count==1 && enhanced.EnhancedKeyUsages[0].Value=="1.3.6.1.5.5.7.3.3"; }
        }
        if(!basic || !key || !eku)
            throw new InvalidOperationException("Сертификат Brirotro должен разрешать только подпись программ и не быть центром сертификации.");
    }
    internal static X509Certificate2 Certificate()
    {
        using(Stream stream=Assembly.GetExecutingAssembly().GetManifestResourceStream("Publisher.cer"))
        {
            if(stream==null) throw new InvalidOperationException("Установщик не содержит сертификат издателя.");
            byte[] bytes;
            using(MemoryStream memory=new MemoryStream()){ stream.CopyTo(memory); bytes=memory.ToArray(); }
            X509Certificate2 certificate=new X509Certificate2(bytes);
            try{ Validate(certificate,ExpectedSha256); return certificate; }catch{ certificate.Dispose(); throw; }
        }
    }
    internal static void RequireInstalled()
    {
        using(X509Certificate2 expected=Certificate())
        {
            using(X509Store store=new X509Store(StoreName.Root,StoreLocation.LocalMachine))
            {
                store.Open(OpenFlags.OpenExistingOnly);
                foreach(X509Certificate2 installed in store.Certificates.Find(X509FindType.FindByThumbprint,expected.Thumbprint,false))
                    if(Hash(installed.RawData)==ExpectedSha256) return;
            }
        }
        throw new InvalidOperationException("Сначала установите сертификат BrirotroPublisher.cer: «Локальный компьютер» → «Доверенные корневые центры сертификации». Инструкция есть на странице скачивания прокторинга.");
    }
}
