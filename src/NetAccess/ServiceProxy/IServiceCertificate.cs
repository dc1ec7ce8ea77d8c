namespace Modes.NetAccess.ServiceProxy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://renteza.ru.Modes", ConfigurationName="ServiceProxy.IServiceCertificate")]
    public interface IServiceCertificate
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://renteza.ru.Modes/IServiceCertificate/GetCertificate", ReplyAction="http://renteza.ru.Modes/IServiceCertificate/GetCertificateResponse")]
        System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate();
    }
}
