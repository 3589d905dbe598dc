namespace Premium.PRService {
    using System.ServiceModel;
    using System.Threading.Tasks;
    using SyroRix.Data.Enumerators;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(ConfigurationName = "PRService.ICTGusService")]
    public interface ICTGusService {
        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/IsCaptchaRequired", ReplyAction = "http://tempuri.org/ICTGusService/IsCaptchaRequiredResponse")]
        bool IsCaptchaRequired();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/IsCaptchaRequired", ReplyAction = "http://tempuri.org/ICTGusService/IsCaptchaRequiredResponse")]
        Task<bool> IsCaptchaRequiredAsync();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetCaptchaImageString", ReplyAction = "http://tempuri.org/ICTGusService/GetCaptchaImageStringResponse")]
        string GetCaptchaImageString();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetCaptchaImageString", ReplyAction = "http://tempuri.org/ICTGusService/GetCaptchaImageStringResponse")]
        Task<string> GetCaptchaImageStringAsync();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/ConfirmCaptcha", ReplyAction = "http://tempuri.org/ICTGusService/ConfirmCaptchaResponse")]
        bool ConfirmCaptcha(string captcha);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/ConfirmCaptcha", ReplyAction = "http://tempuri.org/ICTGusService/ConfirmCaptchaResponse")]
        Task<bool> ConfirmCaptchaAsync(string captcha);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/DaneSzukaj", ReplyAction = "http://tempuri.org/ICTGusService/DaneSzukajResponse")]
        string DaneSzukaj(string id, IdType idtype);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/DaneSzukaj", ReplyAction = "http://tempuri.org/ICTGusService/DaneSzukajResponse")]
        Task<string> DaneSzukajAsync(string id, IdType idtype);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetReport", ReplyAction = "http://tempuri.org/ICTGusService/GetReportResponse")]
        string GetReport(string id, string raportname);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetReport", ReplyAction = "http://tempuri.org/ICTGusService/GetReportResponse")]
        Task<string> GetReportAsync(string id, string raportname);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/Test", ReplyAction = "http://tempuri.org/ICTGusService/TestResponse")]
        string Test();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/Test", ReplyAction = "http://tempuri.org/ICTGusService/TestResponse")]
        Task<string> TestAsync();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/TestHello", ReplyAction = "http://tempuri.org/ICTGusService/TestHelloResponse")]
        string TestHello();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/TestHello", ReplyAction = "http://tempuri.org/ICTGusService/TestHelloResponse")]
        Task<string> TestHelloAsync();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/TestHello2", ReplyAction = "http://tempuri.org/ICTGusService/TestHello2Response")]
        string TestHello2();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/TestHello2", ReplyAction = "http://tempuri.org/ICTGusService/TestHello2Response")]
        Task<string> TestHello2Async();

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetNipStatus", ReplyAction = "http://tempuri.org/ICTGusService/GetNipStatusResponse")]
        NipResultType GetNipStatus(string nip);

        [OperationContractAttribute(Action = "http://tempuri.org/ICTGusService/GetNipStatus", ReplyAction = "http://tempuri.org/ICTGusService/GetNipStatusResponse")]
        Task<NipResultType> GetNipStatusAsync(string nip);
    }
}
