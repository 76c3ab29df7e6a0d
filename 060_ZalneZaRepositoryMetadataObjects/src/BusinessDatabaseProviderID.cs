using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Fixed identifiers of the supported database providers. The values are stored ids, so
    /// changing one breaks references to the provider that already exist.
    /// </summary>
    public class BusinessDatabaseProviderID
    {
        /// <summary>
        /// Private; this class only holds static identifiers.
        /// </summary>
        private BusinessDatabaseProviderID() { }        
        
        /// <summary>
        /// Microsoft Access Driver
        /// </summary>
        public static readonly ObjectId Access = new ObjectId("f87f0696-e17e-4a86-8628-6896231e6529");
        
        /// <summary>
        /// Alea
        /// </summary>
        public static readonly ObjectId Alea = new ObjectId("ec700708-01a5-418c-99ac-2e76af8869c8");
      
        /// <summary>
        /// Microsoft Multidimensional Data Provider
        /// </summary>
        public static readonly ObjectId AleaODBO = new ObjectId("00397fc2-0d7b-429b-b3e7-27d4182a8699");
      
        /// <summary>
        /// The identifier for AnalysisServices.
        /// </summary>
        public static readonly ObjectId AnalysisServices = new ObjectId("49424f6f-367e-4d30-bd00-220d0fc9ed46");
        
        /// <summary>
        /// Business Vault Database
        /// </summary>
        public static readonly ObjectId BusinessVault = new ObjectId("d1f8bfff-0629-49c6-ad11-3d3143b5c5f9");

        /// <summary>
        /// Hyperion Essbase
        /// </summary>
        public static readonly ObjectId Essbase = new ObjectId("0511a0b7-7eac-479c-b258-ee96423de53a");
       
        /// <summary>
        /// Exasol
        /// </summary>
        public static readonly ObjectId Exasol = new ObjectId("cf25d44c-a090-4145-bb4e-58aaa2949942");
       
        /// <summary>
        /// ESKrell
        /// </summary>
        public static readonly ObjectId Hyperion = new ObjectId("f465e50d-2fa7-4da9-b9a3-a77c2424b9b3");
       
        /// <summary>
        /// ZalneZaS Microsoft ODBC Data Source
        /// </summary>
        public static readonly ObjectId ZalneZaS = new ObjectId("69b28fb4-5895-42df-a0ce-3647ea8fc6c7");
       
        /// <summary>
        /// LogicBlox Connection Provider
        /// </summary>
        public static readonly ObjectId LogicBlox = new ObjectId("7d94a336-40e7-4508-ace4-8e2b1b1b2e0b");
        
        /// <summary>
        /// Managerial Planning Cube
        /// </summary>
        public static readonly ObjectId MPC = new ObjectId("c87b7b46-9d59-4d99-ac4a-803eb28c57c1");
        
        /// <summary>
        /// Microsoft ODBC Driver
        /// </summary>
        public static readonly ObjectId ODBC = new ObjectId("24124297-f06b-48e8-9bb5-e75cf894c77d");
       
        /// <summary>
        /// Microsoft OLEDB for OLAP
        /// </summary>
        public static readonly ObjectId ODBO = new ObjectId("39e860e0-61a9-4f51-9dd7-7a527f159db9");
        
        /// <summary>
        /// Microsoft OLEDB
        /// </summary>
        public static readonly ObjectId OleDBClient = new ObjectId("781339ec-973a-49c0-8702-cffbecc34d8b");

        /// <summary>
        /// OLEDB Provider for OLAP
        /// </summary>
        public static readonly ObjectId OleDBServer = new ObjectId("ee2f1191-f706-41c1-a21c-0969b5e2557c");

        /// <summary>
        /// Microsoft ODBC Driver for Oracle
        /// </summary>
        public static readonly ObjectId ORACLE8 = new ObjectId("82296779-ab93-4ac7-991c-05b061fa0a2e");
        
        /// <summary>
        /// Oracle Provider for OLEDB
        /// </summary>
        public static readonly ObjectId ORACLE9 = new ObjectId("3fd895cd-3b9e-4be5-b91a-724ec110c8c3");
        
        /// <summary>
        /// PostgreSQL
        /// </summary>
        public static readonly ObjectId PostgreSQL = new ObjectId("dec25b56-55e0-4886-aa6f-bdbe829a5d3e");
        
        /// <summary>
        /// SAP BW
        /// </summary>
        public static readonly ObjectId SAPBW = new ObjectId("3b36f941-53c8-47e0-bc28-0ac447462f8f");
        
        /// <summary>
        /// Serduct
        /// </summary>
        public static readonly ObjectId Serduct = new ObjectId("f712b947-65c9-4f66-93d5-cc55be0d38f5");
       
        /// <summary>
        /// Microsoft OLE DB Provider for SQL Server
        /// </summary>
        public static readonly ObjectId SQL2000 = new ObjectId("f1c68944-cc04-4bd3-9050-32030c241ed3");
       
        /// <summary>
        /// Cognos TM1
        /// </summary>
        public static readonly ObjectId TM1 = new ObjectId("1b0da7a7-ea1c-44de-a252-692116f88de1");
      
        /// <summary>
        /// Microsoft OLE DB Provider for SQL Server 2005
        /// </summary>
        public static readonly ObjectId Yukon = new ObjectId("ded54fc6-f93e-4b9e-a54c-514edfbd3347");
    }
}
