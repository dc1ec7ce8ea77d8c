namespace Modes.NetAccess.ServiceProxy
{
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceCertificateClient : System.ServiceModel.ClientBase<IServiceCertificate>, IServiceCertificate {
        
        public ServiceCertificateClient() {
        }
        
        public ServiceCertificateClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceCertificateClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceCertificateClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceCertificateClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Security.Cryptography.X509Certificates.X509Certificate2 GetCertificate() {
            return base.Channel.GetCertificate();
        }
    }
}
