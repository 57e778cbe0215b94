namespace CasinoDice.HelloService {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SayHello", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SayHelloRequest {
        
        public SayHelloRequest() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="SayHelloResponse", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public class SayHelloResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SayHelloResponse", Namespace="http://tempuri.org/", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://tempuri.org/", IsNullable=true)]
        public string SayHelloResult;
        
        public SayHelloResponse() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="HelloService.HelloServiceSoap")]
    public interface HelloServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/SayHello", ReplyAction="*")]
        System.IAsyncResult BeginSayHello(CasinoDice.HelloService.SayHelloRequest request, System.AsyncCallback callback, object asyncState);
        
        SayHelloResponse EndSayHello(System.IAsyncResult result);
    }
}
