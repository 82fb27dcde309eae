using System;
using System.Collections.Generic;
using System.ServiceModel;
#if !SERVICE
using DataTransfer.Classes.Global;
#endif

namespace DataTransfer.Classes.Service
{
    [ServiceContract(ConfigurationName = "DataTransfer.Classes.Service.IPacket")]
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "3.0.0.0")]
    public interface IPacket
    {
        [OperationContract(Action = "http://tempuri.org/IPacket/EndExport", ReplyAction = "http://tempuri.org/IPacket/EndExportResponse")]
        bool EndExport(string deviceName, object id);
        [OperationContract(Action = "http://tempuri.org/IPacket/ExportData", ReplyAction = "http://tempuri.org/IPacket/ExportDataResponse")]
        bool ExportData(string deviceName, WDataImportEventArgs e);
        [OperationContract(Action = "http://tempuri.org/IPacket/ImportData", ReplyAction = "http://tempuri.org/IPacket/ImportDataResponse")]
        WDataImportEventArgs ImportData(string deviceName);
        [OperationContract(Action = "http://tempuri.org/IPacket/EndImport", ReplyAction = "http://tempuri.org/IPacket/EndImportResponse")]
        bool EndImport(string deviceName, object id);
        [OperationContract(Action = "http://tempuri.org/IPacket/IsData", ReplyAction = "http://tempuri.org/IPacket/IsDataResponse")]
        bool IsData(string deviceName);
        [OperationContract(Action = "http://tempuri.org/IPacket/TestCommunication", ReplyAction = "http://tempuri.org/IPacket/TestCommunicationResponse")]
        string TestCommunication();
        [OperationContract(Action = "http://tempuri.org/IPacket/RunTransfer", ReplyAction = "http://tempuri.org/IPacket/RunTransferResponse")]
        bool RunTransfer(List<string> taskNames, List<string> activities);
    }
}
