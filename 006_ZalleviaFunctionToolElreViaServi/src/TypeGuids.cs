using System;

namespace Zallevia.FunctionTool.ElreViaService
{
    /// <summary>
    /// 类型GUID常量类，包含ELREVIA平台的核心对象类型标识
    /// </summary>
    public static class TypeGuids
    {
        /// <summary>
        /// 程序组织单元对象类型
        /// </summary>
        public static readonly Guid PouObject = new Guid("6f9dac99-8de1-4efc-8465-68ac443b7d08");

        /// <summary>
        /// 任务配置对象类型
        /// </summary>
        public static readonly Guid TaskConfigObject = new Guid("ae1de277-a207-4a28-9efb-456c06bd52f3");

        /// <summary>
        /// 任务对象类型
        /// </summary>
        public static readonly Guid TaskObject = new Guid("98a2708a-9b18-4f31-82ed-a1465b24fa2d");

        /// <summary>
        /// 应用程序对象类型
        /// </summary>
        public static readonly Guid ApplicationObject = new Guid("639b491f-5557-464c-af91-1471bac9f549");

        /// <summary>
        /// 托管库管理器类型
        /// </summary>
        public static readonly Guid ManagedLibraryManager = new Guid("2846ad45-4ab1-4511-8fb7-fa0376c588d6");

        /// <summary>
        /// 文件夹对象类型
        /// </summary>
        public static readonly Guid FolderObject = new Guid("{738BEA1E-99BB-4f04-90BB-A7A567E74E3A}");

        /// <summary>
        /// 任务对象工厂类型
        /// </summary>
        public static readonly Guid TaskObjectFactory = new Guid("ebbe0f73-c9ff-42e3-9df9-113ef094f267");

        /// <summary>
        /// 可视化管理器工厂类型
        /// </summary>
        public static readonly Guid VisualManagerFactory = new Guid("03e744db-fa4e-4651-a932-0696d74d306e");

        /// <summary>
        /// Web可视化对象工厂类型
        /// </summary>
        public static readonly Guid WebVisuObjectFactory = new Guid("00c1d27b-9568-43bd-a700-f52ca5155d5f");

        /// <summary>
        /// 设备对象工厂类型
        /// </summary>
        public static readonly Guid DeviceObjectFactory = new Guid("{84d12aa5-3225-473b-9df6-18af40889bdf}");
        
        /// <summary>
        /// ST语言实现对象工厂类型
        /// </summary>
        public static readonly Guid StImplementationObjectFactory = new Guid("{cc393387-a21c-4f68-a3e3-84c36951965d}");
        
        /// <summary>
        /// 文件夹对象工厂类型
        /// </summary>
        public static readonly Guid FolderFactory = new Guid("ba66a801-c738-4176-b072-dfe26ace36d3");
        
        /// <summary>
        /// 默认框架类型
        /// </summary>
        public static readonly Guid DefaultFrame = new Guid("{f9e83065-701c-4cb4-90d4-ddc4c1fb8eb6}");

        /// <summary>
        /// 二进制归档读取器类型
        /// </summary>
        public static readonly Guid BinaryArchiveReader = new Guid("{FC219EFA-AD09-425e-9F61-DD7D291245D0}");
        
        /// <summary>
        /// XML归档读取器类型
        /// </summary>
        public static readonly Guid XmlArchiveReader = new Guid("{0062BBB3-1CC2-4e64-B515-CAB76C9F7EBB}");
        
        /// <summary>
        /// XML归档写入器类型
        /// </summary>
        public static readonly Guid XmlArchiveWriter = new Guid("{FAF50513-65D5-400a-9C60-0F93D2FE68A2}");
        
        /// <summary>
        /// 在线帮助服务类型
        /// </summary>
        public static readonly Guid OnlineHelpService = new Guid("{EF0330CE-5108-4f66-BA7A-100F9D4AF87D}");
        
        /// <summary>
        /// 设备地址处理器类型
        /// </summary>
        public static readonly Guid DeviceAddressHandler = new Guid("{E4609750-8D7E-4eff-A0C5-98572176C1AF}");

        /// <summary>
        /// 结构化视图类型集合
        /// </summary>
        public static class StructuredViews
        {
            /// <summary>
            /// 设备视图类型
            /// </summary>
            public static readonly Guid Devices = new Guid("{D9B2B2CC-EA99-4c3b-AA42-1E5C49E65B84}");

            /// <summary>
            /// POU视图类型
            /// </summary>
            public static readonly Guid POUs = new Guid("{21AF5390-2942-461a-BF89-951AAF6999F1}");

            /// <summary>
            /// 模块视图类型
            /// </summary>
            public static readonly Guid Modules = new Guid("{1B602951-1910-457d-B59E-5453FF202F68}");
        }


        /// <summary>
        /// 视图工厂类型集合
        /// </summary>
        public static class ViewFactories
        {
            /// <summary>
            /// 消息视图类型
            /// </summary>
            public static readonly Guid Messages = new Guid("{0EABD42C-7E07-400B-A13F-644ED86551BC}");

            /// <summary>
            /// 工具箱类型
            /// </summary>
            public static readonly Guid Toolbox = new Guid("{1C243B97-28C7-494B-BF6C-4B158342FA86}");

            /// <summary>
            /// 断点视图类型
            /// </summary>
            public static readonly Guid Breakpoints = new Guid("{DF48A931-91FB-4E9E-B733-A80EEE0654BA}");

            /// <summary>
            /// 交叉引用列表类型
            /// </summary>
            public static readonly Guid CrossReferenceList = new Guid("{2DB0A98A-C05D-41C7-99E6-B6D97D45AF55}");

            /// <summary>
            /// 调用栈视图类型
            /// </summary>
            public static readonly Guid CallStack = new Guid("{3060F8FC-A541-4840-A60F-3E4CF3FAB824}");

            /// <summary>
            /// 监视窗口1类型
            /// </summary>
            public static readonly Guid Watch1 = new Guid("{2EFCE11C-EFB8-4282-B233-0644A415088D}");

            /// <summary>
            /// 监视窗口2类型
            /// </summary>
            public static readonly Guid Watch2 = new Guid("{88F734F5-B42A-4082-8FB4-178171CEA8F6}");

            /// <summary>
            /// 监视窗口3类型
            /// </summary>
            public static readonly Guid Watch3 = new Guid("{E3EFC840-A4EF-4F85-92DF-581AF2875E63}");

            /// <summary>
            /// 监视窗口4类型
            /// </summary>
            public static readonly Guid Watch4 = new Guid("{201E620C-9ABC-4CD2-89BE-CD83D992890D}");

            /// <summary>
            /// 所有强制值监视窗口类型
            /// </summary>
            public static readonly Guid WatchAllForces = new Guid("{6DAF8F8C-0A99-4F30-B4BA-67D3819A8AD2}");

            /// <summary>
            /// IO映射视图类型
            /// </summary>
            public static readonly Guid IOMapping = new Guid("{4ccd2dfd-c0e5-4f0f-afd2-fc63555f5672}");

            /// <summary>
            /// 存储视图类型
            /// </summary>
            public static readonly Guid Store = new Guid("{aaecd93a-58fe-42e2-a645-87334610ea34}");
        }

        /// <summary>
        /// 网关驱动类型集合
        /// </summary>
        public static class GatewayDrivers
        {
            /// <summary>
            /// TCP/IP网关类型
            /// </summary>
            public static readonly Guid TcpIp = new Guid("{1a8061b1-cbef-4374-910e-34758a8b914c}");

            /// <summary>
            /// 共享内存网关类型
            /// </summary>
            public static readonly Guid ShareMemory = new Guid("{77c2d5b4-316f-4d7c-b2db-fc66496d8828}");
        }

        /// <summary>
        /// 命令类型集合
        /// </summary>
        public static class Commands
        {
            /// <summary>
            /// 静态分析命令类型
            /// </summary>
            public class StaticAnalysis
            {
                /// <summary>
                /// 初始化StaticAnalysis类的新实例
                /// </summary>
                public StaticAnalysis()
                {
                }

                /// <summary>
                /// 运行静态分析命令
                /// </summary>
                public static readonly Guid RunStaticAnalysis = new Guid("{ae97b6f4-dc9a-480e-aac8-6061e684f3c0}");


                /// <summary>
                /// 查看标准度量命令
                /// </summary>
                public static readonly Guid ViewStandardMetrics = new Guid("{4a787366-a156-403a-803c-b2826128b709}");
            }

            /// <summary>
            /// 文件操作命令类型
            /// </summary>
            public static class File
            {
                /// <summary>
                /// 新建项目命令
                /// </summary>
                public static readonly Guid NewProject = new Guid("{142063ff-039a-46ff-afd8-16c0c4afaacd}");

                /// <summary>
                /// 打开项目命令
                /// </summary>
                public static readonly Guid OpenProject = new Guid("{9d09e965-6254-46fd-9c21-b27fd2e97b52}");

                /// <summary>
                /// 关闭项目命令
                /// </summary>
                public static readonly Guid CloseProject = new Guid("{7b7d5056-5cd3-4132-9e49-d64781bf4a7c}");

                /// <summary>
                /// 保存项目命令
                /// </summary>
                public static readonly Guid SaveProject = new Guid("{0e1415d3-e28c-46ec-93b1-10a1d470f9df}");

                /// <summary>
                /// 另存项目命令
                /// </summary>
                public static readonly Guid SaveProjectAs = new Guid("{6d0d9cc5-67a2-46fd-9d29-fdfa326321e5}");

                /// <summary>
                /// 另存为编译库命令
                /// </summary>
                public static readonly Guid SaveProjectAsCompiledLibrary = new Guid("{82d40622-dcc1-414c-ade2-2068c2c1808a}");

                /// <summary>
                /// 保存并安装到库存储库命令
                /// </summary>
                public static readonly Guid SaveProjectAndInstallIntoLibraryRepository = new Guid("{aa561b90-e851-48a8-9fed-bc7669c5e1d3}");

                /// <summary>
                /// 源码上传命令
                /// </summary>
                public static readonly Guid SourceUpload = new Guid("{5637cd44-cb3d-4f7c-ba9a-80e81482cd7b}");

                /// <summary>
                /// 源码下载命令
                /// </summary>
                public static readonly Guid SourceDownload = new Guid("{9904594c-7a74-4da7-9efb-1918cad98b3f}");

                /// <summary>
                /// 打印命令
                /// </summary>
                public static readonly Guid Print = new Guid("{7d2665c9-3f4a-4df1-a514-899fb70df440}");

                /// <summary>
                /// 打印预览命令
                /// </summary>
                public static readonly Guid PrintPreview = new Guid("{4dae020b-79a4-4cde-af3d-0fd1d276e887}");

                /// <summary>
                /// 页面设置命令
                /// </summary>
                public static readonly Guid PageSetup = new Guid("{85e0c017-3844-4550-9668-09cc4baf5611}");

                /// <summary>
                /// 最近项目命令
                /// </summary>
                public static readonly Guid RecentProjects = new Guid("{6cd635de-b047-4402-8ef2-973aa9c415df}");

                /// <summary>
                /// 退出命令
                /// </summary>
                public static readonly Guid Exit = new Guid("{caa0ef1f-6563-49ae-b0e0-80095fb233ef}");

                /// <summary>
                /// 项目归档操作命令类型
                /// </summary>
                public static class ProjectArchive
                {
                    /// <summary>
                    /// 提取归档命令
                    /// </summary>
                    public static readonly Guid ExtractArchive = new Guid("{82cfec92-88b8-4c43-803d-839d2905e589}");
                    
                    /// <summary>
                    /// 保存归档命令
                    /// </summary>
                    public static readonly Guid SaveArchive = new Guid("{8184767e-1ae4-4071-a04d-a7e9d5a678f1}");
                }
            }

            /// <summary>
            /// 编辑操作命令类型
            /// </summary>
            public static class Edit
            {
                /// <summary>
                /// 撤销命令
                /// </summary>
                public static readonly Guid Undo = new Guid("{9eccaf22-3293-4165-943e-88c2c40b4a58}");

                /// <summary>
                /// 重做命令
                /// </summary>
                public static readonly Guid Redo = new Guid("{871b29a1-9e9f-47f9-a5ce-d56c40976743}");

                /// <summary>
                /// 剪切命令
                /// </summary>
                public static readonly Guid Cut = new Guid("{586fb001-60ca-4dd1-a2f9-f9319ee13c95}");

                /// <summary>
                /// 复制命令
                /// </summary>
                public static readonly Guid Copy = new Guid("{e76b8e0b-9247-41e7-93d5-80fe36af9449}");

                /// <summary>
                /// 粘贴命令
                /// </summary>
                public static readonly Guid Paste = new Guid("{73a7678b-2707-44f6-963b-8a4b3c05a331}");

                /// <summary>
                /// 删除命令
                /// </summary>
                public static readonly Guid Delete = new Guid("{c5aaecf0-f55a-4864-871e-4584d1ccc9af}");

                /// <summary>
                /// 全选命令
                /// </summary>
                public static readonly Guid SelectAll = new Guid("{1c36ca5e-e26d-4edc-9ab7-c7d87690c328}");

                /// <summary>
                /// 转换数据服务器到数据源管理器命令
                /// </summary>
                public static readonly Guid ConvertDataServerToDataSourcesManager = new Guid("{54b1e3a7-47bc-47d6-974d-82e5cd6e2867}");

                /// <summary>
                /// 添加文本列表支持命令
                /// </summary>
                public static readonly Guid AddTextListSupport = new Guid("{592ad39b-097b-47f2-83e6-b59e8c590c3d}");

                /// <summary>
                /// 移除文本列表支持命令
                /// </summary>
                public static readonly Guid RemoveTextListSupport = new Guid("{85ce4cc9-aa5d-44f5-a06e-76e6ce4516db}");

                /// <summary>
                /// 导出告警命令
                /// </summary>
                public static readonly Guid ExportAlarms = new Guid("{7003635c-e8d3-4184-8a1b-4442522a3f9e}");

                /// <summary>
                /// 导入告警命令
                /// </summary>
                public static readonly Guid ImportAlarms = new Guid("{1714ccd5-eccb-4dcc-b9a5-f2619b03bb06}");

                /// <summary>
                /// 添加消息列命令
                /// </summary>
                public static readonly Guid AddMessageColumn = new Guid("{6676bf55-d697-4f23-98f6-9458ca36e91e}");

                /// <summary>
                /// 移除消息列命令
                /// </summary>
                public static readonly Guid RemoveMessageColumn = new Guid("{55ff7ef1-f578-4a3b-aebe-769818f63c3f}");

                /// <summary>
                /// 添加锁存变量列命令
                /// </summary>
                public static readonly Guid AddLatchVarColumn = new Guid("{d883c5f7-2e05-4b16-b0c9-ca36f1da2b80}");

                /// <summary>
                /// 移除锁存变量列命令
                /// </summary>
                public static readonly Guid RemoveLatchVarColumn = new Guid("{b418f669-2194-4f06-a388-a4b262893cd0}");

                /// <summary>
                /// 告警存储CSV导出命令
                /// </summary>
                public static readonly Guid CSVExportOfAlarmStorage = new Guid("{38716407-76e2-4154-b993-0275057cd204}");

                /// <summary>
                /// 添加到监视列表命令
                /// </summary>
                public static readonly Guid AddToWatchlist = new Guid("{5728f0bb-f39a-4892-a23a-5ee1b76ae095}");

                /// <summary>
                /// 添加到配方定义命令
                /// </summary>
                public static readonly Guid AddToRecipeDefinition = new Guid("{381acf35-b8ec-4fae-9cb7-b2346d0cb042}");

                /// <summary>
                /// 插入文件作为文本命令
                /// </summary>
                public static readonly Guid InsertFileAsText = new Guid("{c1e88c90-0294-491c-9e36-73710f679b18}");

                /// <summary>
                /// 输入助手命令
                /// </summary>
                public static readonly Guid InputAssistant = new Guid("{1c74f00c-6a9b-47b9-99be-e74b1d767545}");

                /// <summary>
                /// 自动声明命令
                /// </summary>
                public static readonly Guid AutoDeclare = new Guid("{a0d49995-418d-4935-bf03-7803e7d1ec06}");

                /// <summary>
                /// 实现接口命令
                /// </summary>
                public static readonly Guid ImplementInterfaces = new Guid("{33a0dd76-f43a-4e2c-bbc6-113810643a0a}");

                /// <summary>
                /// 下一条消息命令
                /// </summary>
                public static readonly Guid NextMessage = new Guid("{126cbd4c-05da-4ac8-94e8-8b6f8bff23a7}");

                /// <summary>
                /// 上一条消息命令
                /// </summary>
                public static readonly Guid PreviousMessage = new Guid("{213cee13-e457-468b-9313-4279fc8e7134}");

                /// <summary>
                /// 转到源码位置命令
                /// </summary>
                public static readonly Guid GoToSourcePosition = new Guid("{15d4c1ab-a1f4-44f4-bb71-a46b8b7355db}");

                /// <summary>
                /// 查找替换操作命令类型
                /// </summary>
                public static class FindReplace
                {
                    /// <summary>
                    /// 查找命令
                    /// </summary>
                    public static readonly Guid Find = new Guid("{6e684418-bfb4-4ff0-ab89-385aa724bb03}");

                    /// <summary>
                    /// 替换命令
                    /// </summary>
                    public static readonly Guid Replace = new Guid("{1b03871f-4700-48c4-904f-adcaa4a5bc6d}");

                    /// <summary>
                    /// 在项目中查找命令
                    /// </summary>
                    public static readonly Guid FindInProject = new Guid("{bb8cc53c-9f28-46ea-a8df-0db140c2b325}");

                    /// <summary>
                    /// 在项目中替换命令
                    /// </summary>
                    public static readonly Guid ReplaceInProject = new Guid("{0d375192-1cd8-4207-8f2a-3640f4f2d031}");

                    /// <summary>
                    /// 查找下一个命令
                    /// </summary>
                    public static readonly Guid FindNext = new Guid("{ed3f69cc-af4f-431b-9f41-9edad09e4734}");

                    /// <summary>
                    /// 查找下一个选中项命令
                    /// </summary>
                    public static readonly Guid FindNextSelected = new Guid("{fee78da4-bcd3-47db-885d-286af5c6dab7}");

                    /// <summary>
                    /// 查找上一个命令
                    /// </summary>
                    public static readonly Guid FindPrevious = new Guid("{e62ddd24-032b-4928-84ab-f4fa9fe6da02}");

                    /// <summary>
                    /// 查找上一个选中项命令
                    /// </summary>
                    public static readonly Guid FindPreviousSelected = new Guid("{f7e547e5-2c17-4988-af2a-4b8ba566e8ea}");

                    /// <summary>
                    /// 切换增量搜索字段命令
                    /// </summary>
                    public static readonly Guid ToggleFieldForIncrementalSearch = new Guid("{08c97f66-b323-4d64-a6eb-565b6b30fb7a}");
                }

                /// <summary>
                /// 浏览导航操作命令类型
                /// </summary>
                public static class Browse
                {
                    /// <summary>
                    /// 转到映射命令
                    /// </summary>
                    public static readonly Guid GoToMapping = new Guid("{cb7c20d0-19b8-45f5-ae50-0f2f806efeab}");

                    /// <summary>
                    /// 转到定义命令
                    /// </summary>
                    public static readonly Guid GoToDefinition = new Guid("{d19a9182-fc62-4ea5-bd01-cad58e092281}");

                    /// <summary>
                    /// 转到实现命令
                    /// </summary>
                    public static readonly Guid GoToImplementation = new Guid("{224c5075-a190-4d7c-af49-f2351e2e8b4a}");

                    /// <summary>
                    /// 转到实例命令
                    /// </summary>
                    public static readonly Guid GoToInstance = new Guid("{017b821e-e365-4bb6-9585-e45ba4d33dba}");

                    /// <summary>
                    /// 浏览交叉引用命令
                    /// </summary>
                    public static readonly Guid BrowseCrossReferences = new Guid("{2d499d13-af93-43b4-afda-e98349935b51}");

                    /// <summary>
                    /// 浏览声明交叉引用命令
                    /// </summary>
                    public static readonly Guid BrowseDeclarationCrossReferences = new Guid("{da4f9f18-e708-412d-8fb0-a8bbd6bd242f}");

                    /// <summary>
                    /// 浏览调用树命令
                    /// </summary>
                    public static readonly Guid BrowseCallTree = new Guid("{3f4567d6-13e3-463c-8c7c-6edfefe488a4}");

                    /// <summary>
                    /// 转到引用命令
                    /// </summary>
                    public static readonly Guid GoToReference = new Guid("{ba061b2b-1f0a-40c8-88bf-f139afdc3191}");
                }

                /// <summary>
                /// 高级文本编辑功能命令类型
                /// </summary>
                public static class Advanced
                {
                    /// <summary>
                    /// 覆盖模式命令
                    /// </summary>
                    public static readonly Guid OverwriteMode = new Guid("{012502ca-abfb-41cb-90fa-ebd2dcad1813}");

                    /// <summary>
                    /// 显示空格命令
                    /// </summary>
                    public static readonly Guid ViewWhitespace = new Guid("{59b7c9f4-8d9b-404c-910c-866e372f6237}");

                    /// <summary>
                    /// 显示缩进参考线命令
                    /// </summary>
                    public static readonly Guid ViewIndentationGuides = new Guid("{59eecf81-1a83-40cb-b08a-6b135e1ece73}");

                    /// <summary>
                    /// 转到行命令
                    /// </summary>
                    public static readonly Guid GoToLine = new Guid("{dfbfd10a-9d9c-4aff-a296-e7d3bdf07193}");

                    /// <summary>
                    /// 转换为大写命令
                    /// </summary>
                    public static readonly Guid MakeUppercase = new Guid("{e6e57377-ecd1-4991-a5f0-c835cfc526b8}");

                    /// <summary>
                    /// 转换为小写命令
                    /// </summary>
                    public static readonly Guid MakeLowercase = new Guid("{74516663-f8b7-4c49-83e1-54bb800e8eec}");

                    /// <summary>
                    /// 转到匹配括号命令
                    /// </summary>
                    public static readonly Guid GoToMatchingBracket = new Guid("{8199691f-d4b1-4de8-9d2a-9b10f2bb9bb5}");

                    /// <summary>
                    /// 选择到匹配括号命令
                    /// </summary>
                    public static readonly Guid SelectToMatchingBracket = new Guid("{3879487e-90c3-4b9b-a3c6-086bade55040}");

                    /// <summary>
                    /// 展开所有折叠命令
                    /// </summary>
                    public static readonly Guid ExpandAllFolds = new Guid("{047e2304-dd4f-4dae-a3f4-15ce8f817b63}");

                    /// <summary>
                    /// 折叠所有折叠命令
                    /// </summary>
                    public static readonly Guid CollapseAllFolds = new Guid("{d72f221d-3ad3-4682-9f72-1ad877b1085c}");

                    /// <summary>
                    /// 切换内联监视命令
                    /// </summary>
                    public static readonly Guid ToggleInlineMonitoring = new Guid("{35a166ee-6a30-44f3-a37a-94f7a096a080}");

                    /// <summary>
                    /// 注释选定行命令
                    /// </summary>
                    public static readonly Guid CommentOutSelectedLines = new Guid("{5e0619de-d6f4-4f62-a9a0-9c60d44a311d}");

                    /// <summary>
                    /// 取消注释选定行命令
                    /// </summary>
                    public static readonly Guid UncommentSelectedLines = new Guid("{012e6601-fc48-457f-8280-19f59b6c4a51}");
                }

                /// <summary>
                /// 书签操作命令类型
                /// </summary>
                public static class Bookmarks
                {
                    /// <summary>
                    /// 切换书签命令
                    /// </summary>
                    public static readonly Guid ToggleBookmark = new Guid("{487bb961-3672-4ece-ae9d-32afb6fc5f9a}");

                    /// <summary>
                    /// 下一个书签命令
                    /// </summary>
                    public static readonly Guid NextBookmark = new Guid("{407ec07a-080d-498b-9e03-b1e79c7a1034}");

                    /// <summary>
                    /// 上一个书签命令
                    /// </summary>
                    public static readonly Guid PreviousBookmark = new Guid("{d349ba1c-bd27-4ede-88f2-e0f7bc0a4def}");

                    /// <summary>
                    /// 清除当前编辑器的所有书签命令
                    /// </summary>
                    public static readonly Guid ClearAllBookmarksActiveEditor = new Guid("{80c4e466-e5cf-47ff-8c13-05966527a04c}");
                }

                /// <summary>
                /// 重构操作命令类型
                /// </summary>
                public static class Refactoring
                {
                    /// <summary>
                    /// 重命名命令
                    /// </summary>
                    public static readonly Guid Rename = new Guid("{eea6d3f9-7b35-4843-8d5b-911b5e6d2dab}");

                    /// <summary>
                    /// 添加变量命令
                    /// </summary>
                    public static readonly Guid AddVariable = new Guid("{541c9eec-d74b-4cb7-b311-0093247ca835}");

                    /// <summary>
                    /// 移除命令
                    /// </summary>
                    public static readonly Guid Remove = new Guid("{fa5b07c7-638a-4b09-b56c-bd0f8d1d8741}");

                    /// <summary>
                    /// 重新排序变量命令
                    /// </summary>
                    public static readonly Guid ReorderVariables = new Guid("{80a9336e-d2c1-4d25-b814-dc2fdaf9e53b}");

                    /// <summary>
                    /// 更新引用引脚命令
                    /// </summary>
                    public static readonly Guid UpdateReferencedPins = new Guid("{569a419b-0526-4edf-a1fb-951c50a978a1}");
                }
            }

            /// <summary>
            /// 视图操作命令类型
            /// </summary>
            public static class View
            {
                /// <summary>
                /// 设备视图命令
                /// </summary>
                public static readonly Guid Devices = new Guid("{954125ec-3a22-4054-84fb-10609b9f1f5c}");

                /// <summary>
                /// POU视图命令
                /// </summary>
                public static readonly Guid POUs = new Guid("{92d4ebf6-b699-42ee-ac5e-3c533024eb69}");

                /// <summary>
                /// 模块视图命令
                /// </summary>
                public static readonly Guid Modules = new Guid("{5a8291aa-370e-4dfb-8253-52c5a5ad5c65}");

                /// <summary>
                /// 消息视图命令
                /// </summary>
                public static readonly Guid Messages = new Guid("{ac4e98fe-8ff9-4055-8002-93a451800bac}");

                /// <summary>
                /// 元素属性命令
                /// </summary>
                public static readonly Guid ElementProperties = new Guid("{79d46924-f2b6-454d-8c0e-500222a234f0}");

                /// <summary>
                /// 工具箱命令
                /// </summary>
                public static readonly Guid ToolBox = new Guid("{e5a57296-ac20-41b8-86ca-0e997a2ddae9}");

                /// <summary>
                /// 可视化工具箱命令
                /// </summary>
                public static readonly Guid VisualizationToolBox = new Guid("{b987ba7b-0844-488f-a750-11d0a500a655}");

                /// <summary>
                /// 交叉引用列表命令
                /// </summary>
                public static readonly Guid CrossReferenceList = new Guid("{5ed0375d-1278-4af6-b4c8-29beaff95f43}");

                /// <summary>
                /// 调用树命令
                /// </summary>
                public static readonly Guid CallTree = new Guid("{0a1c8a75-99da-47fe-a1f1-2eb258f623df}");

                /// <summary>
                /// 书签命令
                /// </summary>
                public static readonly Guid Bookmarks = new Guid("{da81b3d6-010f-447e-b96c-dc8f921d0317}");

                /// <summary>
                /// 断点命令
                /// </summary>
                public static readonly Guid Breakpoints = new Guid("{8008cd5a-234d-49f6-b2fc-9f6c5d6c87a7}");

                /// <summary>
                /// 调用栈命令
                /// </summary>
                public static readonly Guid CallStack = new Guid("{e4b1fa4f-62fd-4972-9242-43f6828a3ebb}");

                /// <summary>
                /// 内存命令
                /// </summary>
                public static readonly Guid Memory = new Guid("{61100c15-6780-423d-a699-4315387a91c7}");

                /// <summary>
                /// 在线修改内存保留设置命令
                /// </summary>
                public static readonly Guid OnlineChangeMemoryReserveSettings = new Guid("{ca5b4f8a-6be8-4ed3-9494-e1d99e716c8b}");

                /// <summary>
                /// 起始页命令
                /// </summary>
                public static readonly Guid StartPage = new Guid("{86b061d8-a4f4-4e58-9177-16ed9001c9ff}");

                /// <summary>
                /// 安全屏幕命令
                /// </summary>
                public static readonly Guid SecurityScreen = new Guid("{f3812737-3d28-455f-81e0-f85fcd212aba}");

                /// <summary>
                /// 存储命令
                /// </summary>
                public static readonly Guid Store = new Guid("{a4fff062-c69e-4619-8c1e-f36c0c2b22b0}");

                /// <summary>
                /// 全屏显示命令
                /// </summary>
                public static readonly Guid FullScreen = new Guid("{d156c692-3203-40a4-958b-fe14bd80edad}");

                /// <summary>
                /// 属性窗口命令
                /// </summary>
                public static readonly Guid Properties = new Guid("{748e63e2-68e6-4364-b7dc-8c09a4891a15}");

                /// <summary>
                /// 监视操作命令类型
                /// </summary>
                public static class Watch
                {
                    /// <summary>
                    /// 监视窗口1命令
                    /// </summary>
                    public static readonly Guid Watch1 = new Guid("{eecbee66-648b-4e9c-a738-4e5c09ab7c50}");

                    /// <summary>
                    /// 监视窗口2命令
                    /// </summary>
                    public static readonly Guid Watch2 = new Guid("{7cae844f-6685-43cb-9575-a7206be83f31}");

                    /// <summary>
                    /// 监视窗口3命令
                    /// </summary>
                    public static readonly Guid Watch3 = new Guid("{325b3dcf-24ee-459c-ac41-f8bb1a158d23}");

                    /// <summary>
                    /// 监视窗口4命令
                    /// </summary>
                    public static readonly Guid Watch4 = new Guid("{6bbe615c-8fe4-493f-87da-976a7461e568}");

                    /// <summary>
                    /// 所有强制值监视窗口命令
                    /// </summary>
                    public static readonly Guid WatchAllForces = new Guid("{d2cc2ad7-fc8d-49a4-aeed-c8cf9f5a8ccf}");
                }

                /// <summary>
                /// 选择视图命令类型
                /// </summary>
                public static class ChoosePerspective
                {
                    /// <summary>
                    /// ELREVIA视图命令
                    /// </summary>
                    public static readonly Guid ELREVIAPerspective = new Guid("{76cbcb67-3dda-4b8b-9854-641d25f19ac4}");

                    /// <summary>
                    /// HMI视图命令
                    /// </summary>
                    public static readonly Guid HMIPerspective = new Guid("{89fca65b-a68e-45e2-b53a-ea24d078d1d2}");
                }

                /// <summary>
                /// HMI视图命令类型
                /// </summary>
                public static class HMIViews
                {
                    /// <summary>
                    /// 可视化命令
                    /// </summary>
                    public static readonly Guid Visualizations = new Guid("{321f5799-b306-4556-b7b7-dca9429a0436}");

                    /// <summary>
                    /// HMI功能命令
                    /// </summary>
                    public static readonly Guid HMIFeatures = new Guid("{b9dca5dc-1772-4d17-828e-ef23a5b53fc8}");

                    /// <summary>
                    /// 编程命令
                    /// </summary>
                    public static readonly Guid Programming = new Guid("{a37956b2-67c2-44fa-82b9-c062cddb36db}");

                    /// <summary>
                    /// 数据源命令
                    /// </summary>
                    public static readonly Guid Datasources = new Guid("{36c3ebca-445e-4946-8011-026e62be9790}");
                }
            }

            /// <summary>
            /// 项目管理命令类型
            /// </summary>
            public static class Project
            {
                /// <summary>
                /// 添加对象命令
                /// </summary>
                public static readonly Guid AddObject = new Guid("{c03a1a6f-d66e-4bca-8866-e281f901cce6}");

                /// <summary>
                /// 添加对象列表命令
                /// </summary>
                public static readonly Guid AddObjectList = new Guid("{a960311a-5fd0-4db6-8368-bd1caf82e967}");

                /// <summary>
                /// 添加文件夹命令
                /// </summary>
                public static readonly Guid AddFolder = new Guid("{10de7ed7-34fe-4ac3-97d1-97ed66e7874e}");

                /// <summary>
                /// 添加设备命令
                /// </summary>
                public static readonly Guid AddDevice = new Guid("{b3ffc7be-394a-4e9c-8e85-2fe445849ef6}");

                /// <summary>
                /// 插入设备命令
                /// </summary>
                public static readonly Guid InsertDevice = new Guid("{99c26731-71f6-42cd-8184-434991a5bbc2}");

                /// <summary>
                /// 插入设备命令
                /// </summary>
                public static readonly Guid PlugDevice = new Guid("{3c9bacd6-cc7d-4ae7-90a6-d35fe7685028}");

                /// <summary>
                /// 扫描设备命令
                /// </summary>
                public static readonly Guid ScanForDevices = new Guid("{73b2ca6f-8b4e-45cb-9533-eaa108aaf7f7}");

                /// <summary>
                /// 禁用设备命令
                /// </summary>
                public static readonly Guid DisableDevice = new Guid("{53bb412d-8007-4439-9af9-5708da68aa48}");

                /// <summary>
                /// 更新设备命令
                /// </summary>
                public static readonly Guid UpdateDevice = new Guid("{361c88a2-559e-4893-9fc5-c2fc635dcbc4}");

                /// <summary>
                /// 下载缺失的设备描述命令
                /// </summary>
                public static readonly Guid DownloadTheMissingDeviceDescription = new Guid("{a3cb0388-da1d-40d7-8455-de494fb0e527}");

                /// <summary>
                /// 确认诊断命令
                /// </summary>
                public static readonly Guid AcknowledgeDiagnosis = new Guid("{c9272719-e5f3-46ba-aeff-c953c48ad586}");

                /// <summary>
                /// 确认子树诊断命令
                /// </summary>
                public static readonly Guid AcknowledgeDiagnosisSubtree = new Guid("{da0d023d-78ee-440a-8afd-e5461b6dbb57}");

                /// <summary>
                /// 禁用逻辑IO同步命令
                /// </summary>
                public static readonly Guid DisableLogicalIOSynchronization = new Guid("{6cd8e674-51d8-4302-a5a8-3d66f065cbfc}");

                /// <summary>
                /// 编辑对象命令
                /// </summary>
                public static readonly Guid EditObject = new Guid("{42f6acb9-bd6e-42e7-94bb-6e2a03973b83}");

                /// <summary>
                /// 编辑对象方式命令
                /// </summary>
                public static readonly Guid EditObjectWith = new Guid("{27d7527d-cfe3-485a-83b4-fa64b7b7a29e}");

                /// <summary>
                /// 编辑对象离线命令
                /// </summary>
                public static readonly Guid EditObjectOffline = new Guid("{72a2f7c2-a650-4feb-ada4-a8a9beff1291}");

                /// <summary>
                /// 编辑IO映射命令
                /// </summary>
                public static readonly Guid EditIOMapping = new Guid("{778be21d-a863-415b-a19b-cb8c432980db}");

                /// <summary>
                /// 从CSV文件导入映射命令
                /// </summary>
                public static readonly Guid ImportMappingsFromCSV = new Guid("{6aa1fb55-612d-4295-af34-77ffd904fa44}");

                /// <summary>
                /// 导出映射到CSV文件命令
                /// </summary>
                public static readonly Guid ExportMappingsToCSV = new Guid("{e898828e-47a5-4e5c-bc0f-4008ff1999eb}");

                /// <summary>
                /// 在线配置模式命令
                /// </summary>
                public static readonly Guid OnlineConfigMode = new Guid("{e4e9aa66-6467-45be-a112-9086f990f4bc}");

                /// <summary>
                /// 设置当前应用程序命令
                /// </summary>
                public static readonly Guid SetActiveApplication = new Guid("{7e8c3a96-bbf1-441a-b6a2-aa0a08954a76}");

                /// <summary>
                /// 项目信息命令
                /// </summary>
                public static readonly Guid ProjectInformation = new Guid("{4581a3ae-8888-4afa-8c65-4db81cb66597}");

                /// <summary>
                /// 项目设置命令
                /// </summary>
                public static readonly Guid ProjectSettings = new Guid("{f97dfcb1-28a0-4af5-ac78-d20e8f17249a}");

                /// <summary>
                /// 项目环境命令
                /// </summary>
                public static readonly Guid ProjectEnvironment = new Guid("{a19fda3a-9040-47ba-a191-9f80a46388a6}");

                /// <summary>
                /// 文档命令
                /// </summary>
                public static readonly Guid Document = new Guid("{06af8574-32ba-4ef2-a9fa-da024e0a9311}");

                /// <summary>
                /// 比较命令
                /// </summary>
                public static readonly Guid Compare = new Guid("{2aca1cfd-c5b0-420f-904e-96ee3754d8f4}");

                /// <summary>
                /// 提交已接受的更改命令
                /// </summary>
                public static readonly Guid CommitAcceptedChanges = new Guid("{11d3f774-3adc-40ff-aa18-b08c3e43d6cc}");

                /// <summary>
                /// 导出命令
                /// </summary>
                public static readonly Guid Export = new Guid("{2b5ca59b-ba1d-457d-8f49-0016a3f0e4d7}");

                /// <summary>
                /// 导入命令
                /// </summary>
                public static readonly Guid Import = new Guid("{10d76368-2418-4935-b52e-4eea72cedbe8}");

                /// <summary>
                /// 导出PLCopen XML命令
                /// </summary>
                public static readonly Guid ExportPLCopenXML = new Guid("{b1550f09-29a6-4547-b460-f5619f66b82c}");

                /// <summary>
                /// 导入PLCopen XML命令
                /// </summary>
                public static readonly Guid ImportPLCopenXML = new Guid("{9d207f52-78c1-4325-9e6a-1ba7cef5c42a}");

                /// <summary>
                /// 添加SoftMotion Sercos轴命令
                /// </summary>
                public static readonly Guid AddSoftMotionSercosAxis = new Guid("{9a7bdc11-af13-4478-adb8-967943652ed6}");

                /// <summary>
                /// 添加SoftMotion CiA402轴命令
                /// </summary>
                public static readonly Guid AddSoftMotionCiA402Axis = new Guid("{a9b7850c-b309-4931-838a-bb8c928a2528}");

                /// <summary>
                /// 添加SoftMotion SoE轴命令
                /// </summary>
                public static readonly Guid AddSoftMotionSoEAxis = new Guid("{2dea501c-f290-4930-9a54-11b266889c07}");

                /// <summary>
                /// 添加SoftMotion LightCiA402轴命令
                /// </summary>
                public static readonly Guid AddSoftMotionLightCiA402Axis = new Guid("{6bacca9e-b0e1-4d69-934e-6ab2767471fa}");

                /// <summary>
                /// 创建规划任务命令
                /// </summary>
                public static readonly Guid CreatePlanningTask = new Guid("{775bc19d-226e-484b-bd53-c330620b085b}");

                /// <summary>
                /// 项目本地化操作命令类型
                /// </summary>
                public static class ProjectLocalization
                {
                    /// <summary>
                    /// 创建本地化模板命令
                    /// </summary>
                    public static readonly Guid CreateLocalizationTemplate = new Guid("{a8e7e21b-fb2b-41fb-954e-f52a8347971a}");

                    /// <summary>
                    /// 管理本地化命令
                    /// </summary>
                    public static readonly Guid ManageLocalizations = new Guid("{7c7cff1c-730f-4273-8cd2-ff3fe8d1d6c1}");

                    /// <summary>
                    /// 切换本地化命令
                    /// </summary>
                    public static readonly Guid ToggleLocalization = new Guid("{d026b784-b5cb-48ff-8df0-7aa7c396b318}");
                }

                /// <summary>
                /// 用户管理命令类型
                /// </summary>
                public static class UserManagement
                {
                    /// <summary>
                    /// 用户登录命令
                    /// </summary>
                    public static readonly Guid UserLogon = new Guid("{c0130d68-f78b-4e12-9c50-ac27371eea79}");

                    /// <summary>
                    /// 用户注销命令
                    /// </summary>
                    public static readonly Guid UserLogoff = new Guid("{70c28e64-65d9-498b-a80a-2f9ccbc09e5a}");

                    /// <summary>
                    /// 权限管理命令
                    /// </summary>
                    public static readonly Guid Permissions = new Guid("{7a979090-1138-4b26-aabc-9a10983d6b4d}");
                }
            }

            /// <summary>
            /// 库管理命令类型
            /// </summary>
            public static class Libraries
            {
                /// <summary>
                /// 添加库命令
                /// </summary>
                public static readonly Guid AddLibrary = new Guid("{4f2952df-747f-4c91-9f8d-46f87680faa2}");

                /// <summary>
                /// 尝试重新加载库命令
                /// </summary>
                public static readonly Guid TryToReloadLibrary = new Guid("{73d6ea58-232c-47dd-ad9e-7f608518ec27}");

                /// <summary>
                /// 库属性命令
                /// </summary>
                public static readonly Guid Properties = new Guid("{074427ab-e05a-4680-92c4-86b069ae881c}");

                /// <summary>
                /// 占位符命令
                /// </summary>
                public static readonly Guid Placeholders = new Guid("{c8d936b4-32b6-47ca-bafd-ead29338deb4}");

                /// <summary>
                /// 导出库命令
                /// </summary>
                public static readonly Guid ExportLibrary = new Guid("{4ff87f84-9524-45e9-a19f-a6b3c55c59fa}");

                /// <summary>
                /// 信任证书命令
                /// </summary>
                public static readonly Guid TrustCertificate = new Guid("{8eaf44e7-f2ac-4cbe-bf6c-3fd93388f9d8}");
            }

            /// <summary>
            /// CFC图表命令类型
            /// </summary>
            public static class CFC
            {
                /// <summary>
                /// 编辑工作表命令
                /// </summary>
                public static readonly Guid EditWorksheet = new Guid("{607b5a49-16bf-4948-812d-33b24ccd20ea}");

                /// <summary>
                /// 取反命令
                /// </summary>
                public static readonly Guid Negate = new Guid("{6d149712-6c0a-4585-a2f4-12cd3e9f2b35}");

                /// <summary>
                /// ENENO命令
                /// </summary>
                public static readonly Guid ENENO = new Guid("{67e38578-22ca-42a3-a6cd-de9d32b71362}");

                /// <summary>
                /// 编辑参数命令
                /// </summary>
                public static readonly Guid EditParameters = new Guid("{ec69198b-62cc-4fc8-bf25-9d9b5fe0cf5e}");

                /// <summary>
                /// 编辑页面大小命令
                /// </summary>
                public static readonly Guid EditPageSize = new Guid("{26d06a2d-442e-42a1-af76-0343579319cc}");

                /// <summary>
                /// 连接标记命令
                /// </summary>
                public static readonly Guid ConnectionMark = new Guid("{46ae2ab9-c159-427a-a903-99c241109a94}");

                /// <summary>
                /// 连接选定引脚命令
                /// </summary>
                public static readonly Guid ConnectSelectedPins = new Guid("{8ba75516-d455-48d6-a26b-3007a11baf2b}");

                /// <summary>
                /// 选择已连接引脚命令
                /// </summary>
                public static readonly Guid SelectConnectedPins = new Guid("{9ab88d68-4791-4f8b-92d3-d7252e4895f8}");

                /// <summary>
                /// 准备强制调用命令
                /// </summary>
                public static readonly Guid PrepareBoxForForcing = new Guid("{5ea86f85-21ab-427f-b927-654b649463ad}");

                /// <summary>
                /// 强制功能块输入命令
                /// </summary>
                public static readonly Guid ForceFunctionBlockInput = new Guid("{730a3273-d2f8-48a7-8fab-b2ff64d83e52}");

                /// <summary>
                /// 将准备的参数保存到项目命令
                /// </summary>
                public static readonly Guid SavePreparedParametersToProject = new Guid("{59be6273-9882-4656-b832-92a1f57bbfe1}");

                /// <summary>
                /// 设置和复位操作命令类型
                /// </summary>
                public static class SetReset
                {
                    /// <summary>
                    /// 无命令
                    /// </summary>
                    public static readonly Guid None = new Guid("{b67d035f-4f87-4e69-bcb8-ed7807df818d}");

                    /// <summary>
                    /// S置位命令
                    /// </summary>
                    public static readonly Guid SSet = new Guid("{818368cb-9be2-4fd4-b5c2-7b38820b304e}");

                    /// <summary>
                    /// R复位命令
                    /// </summary>
                    public static readonly Guid RReset = new Guid("{ae8b8369-9a02-4114-b1dd-dc5d4f5fe820}");

                    /// <summary>
                    /// REF引用赋值命令
                    /// </summary>
                    public static readonly Guid REFReferenceAssignment = new Guid("{4c60a44c-2aa9-477d-b20e-af08a6fd1eb5}");
                }

                /// <summary>
                /// 执行顺序操作命令类型
                /// </summary>
                public static class ExecutionOrder
                {
                    /// <summary>
                    /// 发送到前面命令
                    /// </summary>
                    public static readonly Guid SendToFront = new Guid("{e10d8193-fce7-4685-a814-98845abd5655}");

                    /// <summary>
                    /// 发送到后面命令
                    /// </summary>
                    public static readonly Guid SendToBack = new Guid("{ce0330c5-aca3-4d2c-92d6-19bf906fa145}");

                    /// <summary>
                    /// 上移命令
                    /// </summary>
                    public static readonly Guid MoveUp = new Guid("{780b7875-6e64-4843-8edc-8fce2808a6c5}");

                    /// <summary>
                    /// 下移命令
                    /// </summary>
                    public static readonly Guid MoveDown = new Guid("{9ceabf91-60be-4711-a0be-ce7e75a0fd4b}");

                    /// <summary>
                    /// 设置执行顺序命令
                    /// </summary>
                    public static readonly Guid SetExecutionOrder = new Guid("{dcf1cb68-c372-4898-afe5-abedc50ba9c8}");

                    /// <summary>
                    /// 按数据流排序命令
                    /// </summary>
                    public static readonly Guid OrderByDataFlow = new Guid("{48ecdf88-05ec-4b1f-8c25-4259cbfdcd75}");

                    /// <summary>
                    /// 按拓扑排序命令
                    /// </summary>
                    public static readonly Guid OrderByTopology = new Guid("{31a3f1e1-57d8-4c4c-8777-e78117f272df}");

                    /// <summary>
                    /// 显示执行顺序命令
                    /// </summary>
                    public static readonly Guid DisplayExecutionOrder = new Guid("{a332a8e0-b119-4b72-9b6f-705014f6082b}");

                    /// <summary>
                    /// 设置反馈起始命令
                    /// </summary>
                    public static readonly Guid SetStartOfFeedback = new Guid("{2dfc6860-e72f-46c0-9764-8fa22b4f62e7}");
                }

                /// <summary>
                /// 引脚操作命令类型
                /// </summary>
                public static class Pins
                {
                    /// <summary>
                    /// 使用属性化成员作为输入命令
                    /// </summary>
                    public static readonly Guid UseAttributedMemberAsInput = new Guid("{dd8275f0-be78-4432-81d9-54cd01e71b3a}");

                    /// <summary>
                    /// 重置引脚命令
                    /// </summary>
                    public static readonly Guid ResetPins = new Guid("{e254a5b9-46b4-4e09-95d2-1cba49fb7929}");

                    /// <summary>
                    /// 移除未使用引脚命令
                    /// </summary>
                    public static readonly Guid RemoveUnusedPins = new Guid("{c812f0ee-5f4e-4de8-bbea-0c620eff4a96}");

                    /// <summary>
                    /// 添加输入引脚命令
                    /// </summary>
                    public static readonly Guid AddInputPin = new Guid("{ffa7cb58-c0bc-4ac1-8d6a-6670891945b9}");

                    /// <summary>
                    /// 添加输出引脚命令
                    /// </summary>
                    public static readonly Guid AddOutputPin = new Guid("{d308ab34-8d2b-4dfd-abf5-de7fc3da39b1}");
                }

                /// <summary>
                /// 连线操作命令类型
                /// </summary>
                public static class Routing
                {
                    /// <summary>
                    /// 路由所有连接命令
                    /// </summary>
                    public static readonly Guid RouteAllConnections = new Guid("{08ea4856-29fd-40ad-a1dd-090070662cf3}");

                    /// <summary>
                    /// 创建控制点命令
                    /// </summary>
                    public static readonly Guid CreateControlPoint = new Guid("{af46eb34-b5d0-4226-a30a-cd4b08aad3ab}");

                    /// <summary>
                    /// 清除控制点命令
                    /// </summary>
                    public static readonly Guid ClearControlPoints = new Guid("{4cf0815a-85e8-4a9c-aee6-fb7621c1eb83}");

                    /// <summary>
                    /// 移除控制点命令
                    /// </summary>
                    public static readonly Guid RemoveControlPoint = new Guid("{28e7cac5-babe-4996-af04-ea8159a8c4c3}");

                    /// <summary>
                    /// 解锁连接命令
                    /// </summary>
                    public static readonly Guid UnlockConnection = new Guid("{89b3df8c-9456-4b60-a1dc-36eb3a1ae2ff}");
                }

                /// <summary>
                /// 组操作命令类型
                /// </summary>
                public static class Group
                {
                    /// <summary>
                    /// 创建组命令
                    /// </summary>
                    public static readonly Guid CreateGroup = new Guid("{edc96a5c-81ef-4c64-8808-7d879543a929}");

                    /// <summary>
                    /// 解除组命令
                    /// </summary>
                    public static readonly Guid Ungroup = new Guid("{c162f204-c7e0-4e1c-bc04-95d7aab64d09}");
                }
            }

            /// <summary>
            /// 声明部分命令类型
            /// </summary>
            public static class Declarations
            {
                /// <summary>
                /// 编辑声明头命令
                /// </summary>
                public static readonly Guid EditDeclarationHeader = new Guid("{b40d9966-fab5-4b1f-9f87-087d8fcac68c}");

                /// <summary>
                /// 插入命令
                /// </summary>
                public static readonly Guid Insert = new Guid("{7dbc3c49-db16-4208-91d5-8c4aa3b20ac2}");

                /// <summary>
                /// 下移命令
                /// </summary>
                public static readonly Guid MoveDown = new Guid("{77d89f0d-5e4e-49b7-af9a-82140f4b0055}");

                /// <summary>
                /// 上移命令
                /// </summary>
                public static readonly Guid MoveUp = new Guid("{4cbeebb2-181f-40eb-83ee-4073f5323fa1}");

                /// <summary>
                /// 添加所有实例路径命令
                /// </summary>
                public static readonly Guid AddAllInstancePaths = new Guid("{76fad7fd-c8ab-417e-9a60-67fca40baeda}");

                /// <summary>
                /// 设备配置添加所有实例路径命令
                /// </summary>
                public static readonly Guid AddAllInstancePathsVarConfig = new Guid("{6ca69045-2e11-409d-b160-81ef1d7705f8}");

                /// <summary>
                /// 重新排序列表并清除空隙命令
                /// </summary>
                public static readonly Guid ReorderListAndClearGaps = new Guid("{e6fd1bfd-16e8-4b72-8674-cbf23a018243}");

                /// <summary>
                /// 保存当前值到配方命令
                /// </summary>
                public static readonly Guid SaveCurrentValuesToRecipe = new Guid("{88b99e55-2d0d-4385-8329-104da9403895}");

                /// <summary>
                /// 从配方恢复值命令
                /// </summary>
                public static readonly Guid RestoreValuesFromRecipe = new Guid("{9fbe59ca-5228-4342-9118-b73cbb065ea4}");
            }

            /// <summary>
            /// FBD/LD/IL图表编程语言命令类型
            /// </summary>
            public static class FBD_LD_IL
            {
                /// <summary>
                /// 插入网络命令
                /// </summary>
                public static readonly Guid InsertNetwork = new Guid("{30e83ee9-fc64-4a97-894a-c861b60334d1}");

                /// <summary>
                /// 在下方插入网络命令
                /// </summary>
                public static readonly Guid InsertNetworkBelow = new Guid("{31d4a564-01c1-4c05-b3c5-1855409261a0}");

                /// <summary>
                /// 插入标签命令
                /// </summary>
                public static readonly Guid InsertLabel = new Guid("{e37fc81a-2694-408e-aea7-95a6440346da}");

                /// <summary>
                /// 切换网络注释状态命令
                /// </summary>
                public static readonly Guid ToggleNetworkCommentState = new Guid("{147c903a-e420-40b4-9146-8a8b043e907e}");

                /// <summary>
                /// 插入框命令
                /// </summary>
                public static readonly Guid InsertBox = new Guid("{1a674948-25a4-4420-8669-3660b1b9b51d}");

                /// <summary>
                /// 插入空框命令
                /// </summary>
                public static readonly Guid InsertEmptyBox = new Guid("{5ba28864-e061-472b-86eb-6e056f990f09}");

                /// <summary>
                /// 插入带ENENO的框命令
                /// </summary>
                public static readonly Guid InsertBoxWithENENO = new Guid("{fa85edd6-a520-4f44-8427-0ed1d370952b}");

                /// <summary>
                /// 插入带ENENO的空框命令
                /// </summary>
                public static readonly Guid InsertEmptyBoxWithENENO = new Guid("{3e1a1cde-f53d-4761-a144-aeb0d3089786}");

                /// <summary>
                /// 插入执行框命令
                /// </summary>
                public static readonly Guid InsertExecuteBox = new Guid("{133c60c9-905c-48d2-a19f-e99a38954ba9}");

                /// <summary>
                /// 在下方并行插入框命令
                /// </summary>
                public static readonly Guid InsertBoxParallelBelow = new Guid("{01f3425e-f0d3-4f45-be69-1228a9f2219a}");

                /// <summary>
                /// 插入输入命令
                /// </summary>
                public static readonly Guid InsertInput = new Guid("{971eeac5-e8e6-45ae-8c70-1c657e4ef38b}");

                /// <summary>
                /// 插入赋值命令
                /// </summary>
                public static readonly Guid InsertAssignment = new Guid("{03d27e8b-f285-4463-a986-f5e9b262338d}");

                /// <summary>
                /// 插入线圈命令
                /// </summary>
                public static readonly Guid InsertCoil = new Guid("{8049e5bc-5777-440a-991a-ceb553ee83e5}");

                /// <summary>
                /// 插入置位线圈命令
                /// </summary>
                public static readonly Guid InsertSetCoil = new Guid("{e9d08357-25be-4b20-a312-198f879462b6}");

                /// <summary>
                /// 插入复位线圈命令
                /// </summary>
                public static readonly Guid InsertResetCoil = new Guid("{a8c3e6b3-3a14-4a9b-a3ea-f47ae446c824}");

                /// <summary>
                /// 插入跳转命令
                /// </summary>
                public static readonly Guid InsertJump = new Guid("{075b228e-f28a-4cb0-8d71-818e86cb9213}");

                /// <summary>
                /// 插入返回命令
                /// </summary>
                public static readonly Guid InsertReturn = new Guid("{855887f9-51c7-4517-a9e1-c844e9dc040f}");

                /// <summary>
                /// 插入常开触点命令
                /// </summary>
                public static readonly Guid InsertContact = new Guid("{0f4655b0-906c-4c58-8c20-47417af9a4a4}");

                /// <summary>
                /// 插入常闭触点命令
                /// </summary>
                public static readonly Guid InsertNegatedContact = new Guid("{3aed1635-6d8a-4d26-b062-256e61aaf943}");

                /// <summary>
                /// 在右侧插入触点命令
                /// </summary>
                public static readonly Guid InsertContactRight = new Guid("{8c389d15-902b-4694-825e-1eb9ec36a1a0}");

                /// <summary>
                /// 在下方并行插入触点命令
                /// </summary>
                public static readonly Guid InsertContactParallelBelow = new Guid("{df2a16c4-c74a-42d9-931c-2a009269c353}");

                /// <summary>
                /// 在下方并行插入常闭触点命令
                /// </summary>
                public static readonly Guid InsertNegatedContactParallelBelow = new Guid("{6429bc1b-164b-48ae-adc1-c41d837d5dbf}");

                /// <summary>
                /// 在上方并行插入触点命令
                /// </summary>
                public static readonly Guid InsertContactParallelAbove = new Guid("{57f76100-3afa-4631-8d4c-244c02d4eed2}");

                /// <summary>
                /// 在下方插入指令行命令
                /// </summary>
                public static readonly Guid InsertILLineBelow = new Guid("{e0a53b0f-161c-4119-93d8-ffbeec57ee63}");

                /// <summary>
                /// 删除指令行命令
                /// </summary>
                public static readonly Guid DeleteILLine = new Guid("{ed36be20-2e35-46de-a1e9-939c104be5b5}");

                /// <summary>
                /// 取反命令
                /// </summary>
                public static readonly Guid Negation = new Guid("{f749f995-845e-440c-985b-d5d96480aec2}");

                /// <summary>
                /// 边沿检测命令
                /// </summary>
                public static readonly Guid EdgeDetection = new Guid("{bbefd975-2bce-4e70-959f-8ff2d29e9d96}");

                /// <summary>
                /// 置位和复位命令
                /// </summary>
                public static readonly Guid SetReset = new Guid("{eb93457f-ca4e-4454-9227-26fba297a10d}");

                /// <summary>
                /// 设置输出连接命令
                /// </summary>
                public static readonly Guid SetOutputConnection = new Guid("{97ff5a07-94e9-4e01-b9f1-b40929fb83ad}");

                /// <summary>
                /// 插入分支命令
                /// </summary>
                public static readonly Guid InsertBranch = new Guid("{d56fefd5-f979-4f09-8d4e-51f1b6ecb70a}");

                /// <summary>
                /// 在上方插入分支命令
                /// </summary>
                public static readonly Guid InsertBranchAbove = new Guid("{7906b723-7ca2-4353-85ca-ecd91011b1db}");

                /// <summary>
                /// 在下方插入分支命令
                /// </summary>
                public static readonly Guid InsertBranchBelow = new Guid("{d9f255d2-cd6f-4fc5-b720-d780965f1a91}");

                /// <summary>
                /// 设置分支起始和结束点命令
                /// </summary>
                public static readonly Guid SetBranchStartEndPoint = new Guid("{8559f03a-8929-4ce9-8c8e-0289960b9342}");

                /// <summary>
                /// 切换并行模式命令
                /// </summary>
                public static readonly Guid ToggleParallelMode = new Guid("{305efbbe-d6bb-4e36-a849-aa2bad95d840}");

                /// <summary>
                /// 更新参数命令
                /// </summary>
                public static readonly Guid UpdateParameters = new Guid("{e52c8a1c-6cd3-4215-a65c-3ca0b0fcf8dc}");

                /// <summary>
                /// 移除未使用的功能块调用参数命令
                /// </summary>
                public static readonly Guid RemoveUnusedFBCallParameters = new Guid("{8ee67f5c-1758-405c-b94c-60b2577d2364}");

                /// <summary>
                /// 修复POU命令
                /// </summary>
                public static readonly Guid RepairPOU = new Guid("{c88fce6e-76b5-41d3-982d-07e7aeabfff5}");

                /// <summary>
                /// 转到命令
                /// </summary>
                public static readonly Guid GoTo = new Guid("{cfe30982-951a-4e58-a2ce-14a8e547cb60}");

                /// <summary>
                /// 粘贴触点操作命令类型
                /// </summary>
                public static class PasteContacts
                {
                    /// <summary>
                    /// 粘贴到下方命令
                    /// </summary>
                    public static readonly Guid PasteBelow = new Guid("{1b56dd12-8853-4946-bfb2-acd130c29e79}");

                    /// <summary>
                    /// 在右侧粘贴命令
                    /// </summary>
                    public static readonly Guid PasteRightAfter = new Guid("{182eeb9a-1b55-4e6d-b1d7-bc7319d0f196}");

                    /// <summary>
                    /// 粘贴到上方命令
                    /// </summary>
                    public static readonly Guid PasteAbove = new Guid("{60574203-d998-4709-8af5-996bb8133f65}");
                }

                /// <summary>
                /// 直接更改视图操作命令类型
                /// </summary>
                public static class View
                {
                    /// <summary>
                    /// 作为功能块图查看命令
                    /// </summary>
                    public static readonly Guid ViewAsFunctionBlockDiagram = new Guid("{13e3c3bf-8a66-4bf3-afde-69e6a3b09c53}");

                    /// <summary>
                    /// 作为梯形图查看命令
                    /// </summary>
                    public static readonly Guid ViewAsLadderLogic = new Guid("{e3245d0e-49bc-4272-9d6a-a49c7c65fbd9}");

                    /// <summary>
                    /// 作为指令列表查看命令
                    /// </summary>
                    public static readonly Guid ViewAsInstructionList = new Guid("{f2d9d994-7393-43c4-9283-538c8f219761}");
                }
            }

            /// <summary>
            /// SFC图表编程语言命令类型
            /// </summary>
            public static class SFC
            {
                /// <summary>
                /// 初始化步命令
                /// </summary>
                public static readonly Guid InitStep = new Guid("{acef1039-3caa-49e0-b712-7194fd005368}");

                /// <summary>
                /// 添加入口动作命令
                /// </summary>
                public static readonly Guid AddEntryAction = new Guid("{376046e4-f3b0-4824-aa09-0359e558c665}");

                /// <summary>
                /// 添加出口动作命令
                /// </summary>
                public static readonly Guid AddExitAction = new Guid("{f8889734-074a-4c26-b8dd-7e32f6578c1b}");

                /// <summary>
                /// 插入步-转换命令
                /// </summary>
                public static readonly Guid InsertStepTransition = new Guid("{940b1721-68ab-4786-825a-819566daa5b3}");

                /// <summary>
                /// 在后面插入步-转换命令
                /// </summary>
                public static readonly Guid InsertStepTransitionAfter = new Guid("{351754c0-5b83-4218-80e1-f0e80e657f72}");

                /// <summary>
                /// 并行命令
                /// </summary>
                public static readonly Guid Parallel = new Guid("{d62daf72-21c9-4c8d-ad23-6b70ccd4bee1}");

                /// <summary>
                /// 选择命令
                /// </summary>
                public static readonly Guid Alternative = new Guid("{db8a975d-3aa8-432c-92f8-069d3395a48b}");

                /// <summary>
                /// 插入分支命令
                /// </summary>
                public static readonly Guid InsertBranch = new Guid("{85936005-4d28-49ff-95c2-41e58bd3945d}");

                /// <summary>
                /// 在右侧插入分支命令
                /// </summary>
                public static readonly Guid InsertBranchRight = new Guid("{dd65dd13-00b0-45ed-91b8-64211859e1f5}");

                /// <summary>
                /// 插入动作关联命令
                /// </summary>
                public static readonly Guid InsertActionAssociation = new Guid("{2a4fa2c6-c583-4de4-89e6-9932798859c6}");

                /// <summary>
                /// 在后面插入动作关联命令
                /// </summary>
                public static readonly Guid InsertActionAssociationAfter = new Guid("{f0830a30-cc43-4de5-ac6a-2e0462076faa}");

                /// <summary>
                /// 插入跳转命令
                /// </summary>
                public static readonly Guid InsertJump = new Guid("{05badf67-3260-4987-b35d-7e91e65405d1}");

                /// <summary>
                /// 在后面插入跳转命令
                /// </summary>
                public static readonly Guid InsertJumpAfter = new Guid("{bb80384b-5f04-4f43-a475-aee2d3d45b1e}");

                /// <summary>
                /// 插入宏命令
                /// </summary>
                public static readonly Guid InsertMacro = new Guid("{059bd758-bf2b-4bd8-8eaf-6043f98ccb49}");

                /// <summary>
                /// 在后面插入宏命令
                /// </summary>
                public static readonly Guid InsertMacroAfter = new Guid("{12b42af1-741b-416d-a24c-0c643592f72f}");

                /// <summary>
                /// 进入宏命令
                /// </summary>
                public static readonly Guid ZoomIntoMacro = new Guid("{1360e7e6-4106-42ad-8635-9b46fdfc20ac}");

                /// <summary>
                /// 退出宏命令
                /// </summary>
                public static readonly Guid ZoomOutOfMacro = new Guid("{2c92dd9c-ce1a-4e30-a1c1-a7e44f512cad}");

                /// <summary>
                /// 在后面粘贴命令
                /// </summary>
                public static readonly Guid PasteAfter = new Guid("{88c0076a-6560-476c-9cba-078604d44473}");

                /// <summary>
                /// 隐藏嵌入对象命令
                /// </summary>
                public static readonly Guid HideEmbeddedObjects = new Guid("{dcd1ee27-6f0f-482f-b8a3-cf4d7d051887}");

                /// <summary>
                /// 步骤重复操作命令类型
                /// </summary>
                public static class ChangeDuplication
                {
                    /// <summary>
                    /// 设置重复命令
                    /// </summary>
                    public static readonly Guid Set = new Guid("{1e3e7143-9a10-4082-88fc-3bfd4ff4491a}");

                    /// <summary>
                    /// 移除重复命令
                    /// </summary>
                    public static readonly Guid Remove = new Guid("{2a53ee11-e83b-4e1f-a402-a87f5ae7acab}");
                }
            }

            /// <summary>
            /// 配方操作命令类型
            /// </summary>
            public static class Recipes
            {
                /// <summary>
                /// 插入变量命令
                /// </summary>
                public static readonly Guid InsertVariable = new Guid("{f3b0f291-8fb5-4790-b008-5fbaaf7049eb}");

                /// <summary>
                /// 添加子项命令
                /// </summary>
                public static readonly Guid AddChild = new Guid("{09340be0-b3f1-4215-948f-ea57ae40298c}");

                /// <summary>
                /// 添加兄弟项命令
                /// </summary>
                public static readonly Guid AddSibling = new Guid("{ffab8ae9-5702-4169-822e-a5045f3b4e0a}");

                /// <summary>
                /// 更新结构化变量命令
                /// </summary>
                public static readonly Guid UpdateStructuredVariables = new Guid("{714fa2c5-b677-45b2-85d8-3144aba5d531}");

                /// <summary>
                /// 添加新配方命令
                /// </summary>
                public static readonly Guid AddANewRecipe = new Guid("{237b4c62-b131-4961-b2dc-5574cd16584d}");

                /// <summary>
                /// 移除配方命令
                /// </summary>
                public static readonly Guid RemoveRecipe = new Guid("{0be2aee7-875a-47b9-858f-62611d759911}");

                /// <summary>
                /// 加载配方命令
                /// </summary>
                public static readonly Guid LoadRecipe = new Guid("{6cc1e0eb-87fc-4b01-a7b5-504b10ba4145}");

                /// <summary>
                /// 保存配方命令
                /// </summary>
                public static readonly Guid SaveRecipe = new Guid("{11513c0b-4303-46ac-aa82-4d1fc0e6423a}");

                /// <summary>
                /// 读取配方命令
                /// </summary>
                public static readonly Guid ReadRecipe = new Guid("{bfe30ca3-69e4-4181-809e-b2b584628b51}");

                /// <summary>
                /// 读取并保存配方命令
                /// </summary>
                public static readonly Guid ReadAndSaveRecipe = new Guid("{370d5925-eb68-4491-9822-74c6fc685be4}");

                /// <summary>
                /// 写入配方命令
                /// </summary>
                public static readonly Guid WriteRecipe = new Guid("{2c0ea133-3bf5-459c-a209-b227ea2d0675}");

                /// <summary>
                /// 加载并写入配方命令
                /// </summary>
                public static readonly Guid LoadAndWriteRecipe = new Guid("{8daee6ac-3dff-452d-9601-c8f369702979}");

                /// <summary>
                /// 从设备上传配方命令
                /// </summary>
                public static readonly Guid UploadRecipesFromDevice = new Guid("{d64adc74-f199-4eb8-b126-c4d453c7d673}");
            }

            /// <summary>
            /// 图像池操作命令类型
            /// </summary>
            public static class Imagepool
            {
                /// <summary>
                /// 插入图像命令
                /// </summary>
                public static readonly Guid InsertImage = new Guid("{19a6b56e-424a-40bf-a954-0e3da6ae917e}");
            }

            /// <summary>
            /// 文本列表操作命令类型
            /// </summary>
            public static class Textlist
            {
                /// <summary>
                /// 插入文本命令
                /// </summary>
                public static readonly Guid InsertText = new Guid("{bf3179be-a7d9-4214-8fa7-56af10e7fe9e}");

                /// <summary>
                /// 添加语言命令
                /// </summary>
                public static readonly Guid AddLanguage = new Guid("{1a26a308-9a8a-4e4e-94d9-bc40e2b92caf}");

                /// <summary>
                /// 移除语言命令
                /// </summary>
                public static readonly Guid RemoveLanguage = new Guid("{a36e8f54-4cd8-44c5-b8b4-e537ac822bef}");

                /// <summary>
                /// 重命名语言命令
                /// </summary>
                public static readonly Guid RenameLanguage = new Guid("{83bf10ba-df48-4ee3-a7dd-abccf2fcdc3f}");

                /// <summary>
                /// 导入导出文本列表命令
                /// </summary>
                public static readonly Guid ImportExportTextLists = new Guid("{d75434a7-7d1a-4add-8f10-7cff82d18cf6}");

                /// <summary>
                /// 导出所有TXT文本列表文件命令
                /// </summary>
                public static readonly Guid ExportAllTxtTextListFiles = new Guid("{91cc8d4f-eb03-48ec-b54d-6d6fd92c2623}");

                /// <summary>
                /// 导出所有Unicode TXT文本列表文件命令
                /// </summary>
                public static readonly Guid ExportAllUnicodeTxtTextListFiles = new Guid("{71775307-438e-4d4e-896a-a9f3082a9aa2}");

                /// <summary>
                /// 更新可视化文本ID命令
                /// </summary>
                public static readonly Guid UpdateVisualizationTextIds = new Guid("{808087ad-caff-4c87-9d7a-ec417b14f904}");

                /// <summary>
                /// 检查可视化文本ID命令
                /// </summary>
                public static readonly Guid CheckVisualizationTextIDs = new Guid("{297b936c-ba12-438c-ae3f-d65e24b1e369}");

                /// <summary>
                /// 移除未使用的文本列表条目命令
                /// </summary>
                public static readonly Guid RemoveUnusedTextListEntries = new Guid("{8f79c0ea-8087-42bc-b1ea-7a68481cbdea}");
            }

            /// <summary>
            /// 跟踪功能操作命令类型
            /// </summary>
            public static class Trace
            {
                /// <summary>
                /// 添加变量命令
                /// </summary>
                public static readonly Guid AddVariable = new Guid("{863ff542-ae52-4596-aff3-3783f9d69685}");

                /// <summary>
                /// 下载跟踪命令
                /// </summary>
                public static readonly Guid DownloadTrace = new Guid("{1781907e-cf91-424e-a5b3-8a5b34a10194}");

                /// <summary>
                /// 开始跟踪命令
                /// </summary>
                public static readonly Guid StartTrace = new Guid("{32f81dc9-4d2d-4059-aa2f-fa56e4a0e3ab}");

                /// <summary>
                /// 停止跟踪命令
                /// </summary>
                public static readonly Guid StopTrace = new Guid("{33e0e114-0372-4ae2-b97f-2049c5f7b9e6}");

                /// <summary>
                /// 重置触发器命令
                /// </summary>
                public static readonly Guid ResetTrigger = new Guid("{f8dd345d-8324-432d-9243-5e4506bd20d2}");

                /// <summary>
                /// 自动滚动命令
                /// </summary>
                public static readonly Guid Autoscroll = new Guid("{16566b26-64e0-42d2-918a-fa565ec3429a}");

                /// <summary>
                /// 游标命令
                /// </summary>
                public static readonly Guid Cursor = new Guid("{f9eb11a8-6afb-4b0c-b1df-163281879cd7}");

                /// <summary>
                /// 将游标固定到值命令
                /// </summary>
                public static readonly Guid PinCursorsToValues = new Guid("{f9ace0fc-064e-4be6-afe6-1d1720edf388}");

                /// <summary>
                /// 鼠标缩放命令
                /// </summary>
                public static readonly Guid MouseZooming = new Guid("{f0762521-cc64-46a7-8af0-1badae2ac571}");

                /// <summary>
                /// 重置视图命令
                /// </summary>
                public static readonly Guid ResetView = new Guid("{296fd49a-40da-42d6-8a78-e37a440c4cc2}");

                /// <summary>
                /// 自动适应命令
                /// </summary>
                public static readonly Guid AutoFit = new Guid("{abaaa310-da09-42b9-8cd7-5581d0e31c5f}");

                /// <summary>
                /// 压缩命令
                /// </summary>
                public static readonly Guid Compress = new Guid("{83cf72a4-f49b-471d-b729-e5848575a8b3}");

                /// <summary>
                /// 拉伸命令
                /// </summary>
                public static readonly Guid Stretch = new Guid("{14b3a241-26e3-449f-95b7-c23a64508063}");

                /// <summary>
                /// 转换为单通道命令
                /// </summary>
                public static readonly Guid ConvertToSingleChannel = new Guid("{1caf4463-d319-486b-bd77-d55d051bc7f6}");

                /// <summary>
                /// 转换为多通道命令
                /// </summary>
                public static readonly Guid ConvertToMultiChannel = new Guid("{fb328d82-b7c7-405f-b2ad-4bd1dfe3c8e3}");

                /// <summary>
                /// 在线列表命令
                /// </summary>
                public static readonly Guid OnlineList = new Guid("{29a319fe-0fd4-4858-89f8-df002919ee6f}");

                /// <summary>
                /// 上传跟踪命令
                /// </summary>
                public static readonly Guid UploadTrace = new Guid("{9e374088-6236-44fc-b420-2597cc030bb8}");

                /// <summary>
                /// 配置命令
                /// </summary>
                public static readonly Guid Configuration = new Guid("{aad586d7-8313-431d-a91c-052e5310b96f}");

                /// <summary>
                /// 加载跟踪命令
                /// </summary>
                public static readonly Guid LoadTrace = new Guid("{7169b8a8-aff7-42f4-a23d-b86de0bca6d8}");

                /// <summary>
                /// 保存跟踪命令
                /// </summary>
                public static readonly Guid SaveTrace = new Guid("{28015cfa-91cb-47ad-9e91-22fad58bd53b}");

                /// <summary>
                /// 导出符号跟踪配置命令
                /// </summary>
                public static readonly Guid ExportSymbolicTraceConfig = new Guid("{d704adf2-6117-406e-8841-7c553cb078d9}");

                /// <summary>
                /// 统计命令
                /// </summary>
                public static readonly Guid Statistics = new Guid("{4b20a9fa-177b-4bc6-ba10-59ef28b9a7ca}");
            }

            /// <summary>
            /// 可视化操作命令类型
            /// </summary>
            public static class Visualization
            {
                /// <summary>
                /// 创建全局文本列表命令
                /// </summary>
                public static readonly Guid CreateGlobalTextList = new Guid("{3b079581-ec53-400c-88cb-79e702354d5b}");

                /// <summary>
                /// 界面编辑器命令
                /// </summary>
                public static readonly Guid InterfaceEditor = new Guid("{37463fcb-a66a-4c0e-b7d6-409ca3093de0}");

                /// <summary>
                /// 热键编辑器命令
                /// </summary>
                public static readonly Guid HotkeysEditor = new Guid("{5417f0ca-4f99-40ee-976f-f065b5b4e5e3}");

                /// <summary>
                /// 可视元素列表命令
                /// </summary>
                public static readonly Guid VisualElementList = new Guid("{929e7f56-d41d-4b3b-a6c3-d21507aace8b}");

                /// <summary>
                /// 激活键盘使用命令
                /// </summary>
                public static readonly Guid ActivateKeyboardUsage = new Guid("{e4c98a2e-d47a-4e78-9fc5-3e63abfac7ff}");

                /// <summary>
                /// 组合命令
                /// </summary>
                public static readonly Guid Group = new Guid("{42bea518-f57d-4e91-9d13-60e3f161cd70}");

                /// <summary>
                /// 取消组合命令
                /// </summary>
                public static readonly Guid Ungroup = new Guid("{cdb9d5f2-91f6-4e67-b031-a27f5d6abc7e}");

                /// <summary>
                /// 框架选择命令
                /// </summary>
                public static readonly Guid FrameSelection = new Guid("{0042d1d1-ef6f-42f2-840d-baf6bd55545f}");

                /// <summary>
                /// 背景命令
                /// </summary>
                public static readonly Guid Background = new Guid("{df2eb79b-29da-4c1c-84af-cc6d606890cc}");

                /// <summary>
                /// 复制可视元素命令
                /// </summary>
                public static readonly Guid MultiplyVisuElement = new Guid("{984b26ee-e427-4c2f-836f-32a02f9a95e7}");

                /// <summary>
                /// 插入滚动报警元素命令
                /// </summary>
                public static readonly Guid InsertElementsForScrollingAlarms = new Guid("{c4ad8f39-d56b-401c-a801-6af1b2293254}");

                /// <summary>
                /// 插入确认报警元素命令
                /// </summary>
                public static readonly Guid InsertElementsForAcknowledgingAlarms = new Guid("{31468817-3cf4-4002-8383-a935452d6a05}");

                /// <summary>
                /// 配置跟踪命令
                /// </summary>
                public static readonly Guid ConfigureTrace = new Guid("{c2737c84-cead-4248-9229-7325cbc9141e}");

                /// <summary>
                /// 插入跟踪控制元素命令
                /// </summary>
                public static readonly Guid InsertElementsForControllingTrace = new Guid("{f2cd205f-eb42-4261-a439-1ea69934332a}");

                /// <summary>
                /// 配置趋势显示设置命令
                /// </summary>
                public static readonly Guid ConfigureTrendDisplaySettings = new Guid("{7cf1acce-5a50-479b-8c25-8c1e2e1088fa}");

                /// <summary>
                /// 编辑趋势记录命令
                /// </summary>
                public static readonly Guid EditTrendRecording = new Guid("{0cadca12-2cbe-435d-bb5a-51e7bd41abee}");

                /// <summary>
                /// 插入趋势控制元素命令
                /// </summary>
                public static readonly Guid InsertElementsForTrendControlling = new Guid("{543524b5-7950-4c6f-9589-e5913ae3d403}");

                /// <summary>
                /// 删除语言命令
                /// </summary>
                public static readonly Guid DeleteLanguage = new Guid("{dd791567-8ac4-4c9a-912e-a382320b8d7a}");

                /// <summary>
                /// 复制语言设置命令
                /// </summary>
                public static readonly Guid CopyLanguageSettings = new Guid("{5c2f7c99-f95e-4d18-84fd-f30cc8f4a356}");

                /// <summary>
                /// 粘贴语言设置命令
                /// </summary>
                public static readonly Guid PasteLanguageSettings = new Guid("{b1279d33-fc9a-41fe-872e-2abd59a51799}");

                /// <summary>
                /// 移动到位置命令
                /// </summary>
                public static readonly Guid MoveToPosition = new Guid("{83f433cf-0e9d-4aa5-84cb-28fd5885c5b9}");

                /// <summary>
                /// 重置为默认命令
                /// </summary>
                public static readonly Guid ResetToDefault = new Guid("{dd306b9b-15c6-4f44-8b86-57063c94ec04}");

                /// <summary>
                /// 层次操作命令类型
                /// </summary>
                public static class Order
                {
                    /// <summary>
                    /// 置于顶层命令
                    /// </summary>
                    public static readonly Guid BringToFront = new Guid("{85b7c280-5694-4dcb-919e-04d29148d982}");

                    /// <summary>
                    /// 上移一层命令
                    /// </summary>
                    public static readonly Guid BringOneToFront = new Guid("{88a3e153-32c6-4cf6-bc37-ec58877a4852}");

                    /// <summary>
                    /// 置于底层命令
                    /// </summary>
                    public static readonly Guid SendToBack = new Guid("{6332a20e-28fe-4a3b-9034-85d4916ce35f}");

                    /// <summary>
                    /// 下移一层命令
                    /// </summary>
                    public static readonly Guid SendOneToBack = new Guid("{83c320b9-49ca-4fbc-846a-1f685656c6ae}");
                }

                /// <summary>
                /// 对齐操作命令类型
                /// </summary>
                public static class Alignment
                {
                    /// <summary>
                    /// 左对齐命令
                    /// </summary>
                    public static readonly Guid AlignLeft = new Guid("{c2b51fc7-2f6a-4035-9e17-15a524fe49c0}");

                    /// <summary>
                    /// 上对齐命令
                    /// </summary>
                    public static readonly Guid AlignTop = new Guid("{bd93da1c-7d70-46c1-be3c-d48071d3d6a2}");

                    /// <summary>
                    /// 右对齐命令
                    /// </summary>
                    public static readonly Guid AlignRight = new Guid("{55c24226-d2d4-440f-a29a-17fec9cfc21d}");

                    /// <summary>
                    /// 下对齐命令
                    /// </summary>
                    public static readonly Guid AlignBottom = new Guid("{bde710de-7a41-45a7-b4d5-082472669f11}");

                    /// <summary>
                    /// 垂直居中对齐命令
                    /// </summary>
                    public static readonly Guid AlignVerticalCenter = new Guid("{c5f3a3e1-0cb7-4410-acc2-b823d593f198}");

                    /// <summary>
                    /// 水平居中对齐命令
                    /// </summary>
                    public static readonly Guid AlignHorizontalCenter = new Guid("{66bca50b-1c93-4879-9832-b975e60d7742}");

                    /// <summary>
                    /// 使水平间距相等命令
                    /// </summary>
                    public static readonly Guid MakeHorizontalSpacingEqual = new Guid("{5c240f3d-b7b9-44e8-9c77-b52385d1fc9e}");

                    /// <summary>
                    /// 增加水平间距命令
                    /// </summary>
                    public static readonly Guid IncreaseHorizontalSpacing = new Guid("{0346538f-3106-42fa-b8f0-b0277244a346}");

                    /// <summary>
                    /// 减少水平间距命令
                    /// </summary>
                    public static readonly Guid DecreaseHorizontalSpacing = new Guid("{6ee794bf-fb33-47ee-a62e-206dd85e5992}");

                    /// <summary>
                    /// 移除水平间距命令
                    /// </summary>
                    public static readonly Guid RemoveHorizontalSpacing = new Guid("{f91bb024-d4c8-49af-8174-d61dfbb3fc0d}");

                    /// <summary>
                    /// 使垂直间距相等命令
                    /// </summary>
                    public static readonly Guid MakeVerticalSpacingEqual = new Guid("{55ca4c71-6007-4fae-ac3d-7fbb8884f9a3}");

                    /// <summary>
                    /// 增加垂直间距命令
                    /// </summary>
                    public static readonly Guid IncreaseVerticalSpacing = new Guid("{8d2938fa-9778-4534-ba80-625f5025f330}");

                    /// <summary>
                    /// 减少垂直间距命令
                    /// </summary>
                    public static readonly Guid DecreaseVerticalSpacing = new Guid("{4d512295-a029-4280-8a6a-631fcb039ec2}");

                    /// <summary>
                    /// 移除垂直间距命令
                    /// </summary>
                    public static readonly Guid RemoveVerticalSpacing = new Guid("{9cfbb0ff-e581-455c-99db-60b82eeae22b}");

                    /// <summary>
                    /// 使宽度相同命令
                    /// </summary>
                    public static readonly Guid MakeSameWidth = new Guid("{c48e34a3-bcae-44e0-9241-1289b50c587b}");

                    /// <summary>
                    /// 使高度相同命令
                    /// </summary>
                    public static readonly Guid MakeSameHeigth = new Guid("{dd45c127-14d2-47e3-90ec-d0ffb009a6f5}");

                    /// <summary>
                    /// 使大小相同命令
                    /// </summary>
                    public static readonly Guid MakeSameSize = new Guid("{04afcb66-352f-495e-83b4-bed29eeb4ecf}");

                    /// <summary>
                    /// 对齐网格命令
                    /// </summary>
                    public static readonly Guid SizeToGrid = new Guid("{dec2e780-98e8-4f46-9bdc-d02b70de060e}");
                }
            }

            /// <summary>
            /// 构建操作命令类型
            /// </summary>
            public static class Build
            {
                /// <summary>
                /// 构建项目命令
                /// </summary>
                public static readonly Guid BuildActiveApplication = new Guid("{a0da4287-64ed-459e-81f0-98ab3667a58f}");

                /// <summary>
                /// 重新构建项目命令
                /// </summary>
                public static readonly Guid RebuildActiveApplication = new Guid("{50dc8f97-9e21-4b15-a504-ea2549ab61e0}");

                /// <summary>
                /// 检查项目池对象命令
                /// </summary>
                public static readonly Guid CheckAllPoolObjects = new Guid("{b2948d00-e68d-4a5e-a0f2-fa9b53753969}");

                /// <summary>
                /// 为项目生成代码命令
                /// </summary>
                public static readonly Guid GenerateCodeForActiveApplication = new Guid("{095eb048-7e69-4a49-8c7c-3b3efb494bc5}");

                /// <summary>
                /// 生成运行时系统文件命令
                /// </summary>
                public static readonly Guid GenerateRuntimeSystemFiles = new Guid("{5ec8443b-9818-42dd-a488-c56ceaa16835}");

                /// <summary>
                /// 清理项目命令
                /// </summary>
                public static readonly Guid CleanActiveApplication = new Guid("{83524479-d23b-4e4c-96f4-3e89898e7277}");

                /// <summary>
                /// 清理所有命令
                /// </summary>
                public static readonly Guid CleanAll = new Guid("{024a0dc9-987d-42be-add4-5775c60d128a}");

                /// <summary>
                /// C集成操作命令类型
                /// </summary>
                public static class CIntegration
                {
                    /// <summary>
                    /// 创建C语言存根实现命令
                    /// </summary>
                    public static readonly Guid CreateStubImplementationInC = new Guid("{b10a9cd9-93a0-4a61-86ad-e80a7a7705b5}");

                    /// <summary>
                    /// 创建IEC接口命令
                    /// </summary>
                    public static readonly Guid CreateIECInterface = new Guid("{519feeb1-8958-4a77-81ed-450b3e3f2362}");

                    /// <summary>
                    /// 导出C源码命令
                    /// </summary>
                    public static readonly Guid ExportCSources = new Guid("{dc2ce945-6253-4921-9ca6-f74218e6fd40}");

                    /// <summary>
                    /// 在IDE中打开命令
                    /// </summary>
                    public static readonly Guid OpenInIDE = new Guid("{3a4e06f2-24eb-46dc-ab48-245ff170eb93}");

                    /// <summary>
                    /// 更新C源码命令
                    /// </summary>
                    public static readonly Guid UpdateCSources = new Guid("{640243dd-12d4-4ea0-afc7-5ea22287ee52}");
                }
            }

            /// <summary>
            /// 在线操作命令类型
            /// </summary>
            public static class Online
            {
                /// <summary>
                /// 登录项目命令
                /// </summary>
                public static readonly Guid LoginActiveApplication = new Guid("{c7a2dcea-d175-45b1-a85b-4d589bcdbcbe}");

                /// <summary>
                /// 注销项目命令
                /// </summary>
                public static readonly Guid LogoutActiveApplication = new Guid("{87cf633b-c70d-4e11-b40a-61bd7008fc78}");

                /// <summary>
                /// 创建启动项目命令
                /// </summary>
                public static readonly Guid CreateBootApplication = new Guid("{cf46872e-7cf6-484e-acee-f8b9da763449}");

                /// <summary>
                /// 登录选定项目命令
                /// </summary>
                public static readonly Guid LoginSelectedApplication = new Guid("{d796bf41-64f2-400d-bff7-6ac496ba2ffc}");

                /// <summary>
                /// 注销选定项目命令
                /// </summary>
                public static readonly Guid LogoutSelectedApplication = new Guid("{ad6955d2-2713-4828-9d6c-1c0cf20abdbe}");

                /// <summary>
                /// 停止选定项目命令
                /// </summary>
                public static readonly Guid StopSelectedApplication = new Guid("{d8ee4c28-e09b-4ace-ad55-600a8a3c906f}");

                /// <summary>
                /// 启动选定项目命令
                /// </summary>
                public static readonly Guid StartSelectedApplication = new Guid("{a8c25d44-4b83-4d05-8bcb-574e64eae4a1}");

                /// <summary>
                /// 登录所有项目命令
                /// </summary>
                public static readonly Guid LoginAllApplications = new Guid("{f3d51d16-1cd3-4c92-9d92-612482fe3f55}");

                /// <summary>
                /// 注销所有项目命令
                /// </summary>
                public static readonly Guid LogoutAllApplications = new Guid("{a7d25c5b-4506-4263-941b-f28ba2740f92}");

                /// <summary>
                /// 停止所有项目命令
                /// </summary>
                public static readonly Guid StopAllApplications = new Guid("{1fbe6d20-c5c1-4dc1-80a6-de5b384f0357}");

                /// <summary>
                /// 启动所有项目命令
                /// </summary>
                public static readonly Guid StartAllApplications = new Guid("{da5d1e17-d842-422d-9aaf-71096ce816ab}");

                /// <summary>
                /// 在线修改选定项目命令
                /// </summary>
                public static readonly Guid OnlineChangeSelectedApplication = new Guid("{c6fccd24-b0db-4eab-a4b4-c9068340fac2}");

                /// <summary>
                /// 下载当前项目命令
                /// </summary>
                public static readonly Guid DownloadActiveApplication = new Guid("{cc9ad1e5-fe78-4dc6-a4be-b1991bf068ea}");

                /// <summary>
                /// 在线修改当前项目命令
                /// </summary>
                public static readonly Guid OnlineChangeActiveApplication = new Guid("{f6b049e7-6c27-4736-9a45-4cc93c3e8c9d}");

                /// <summary>
                /// 下载源码到已连接设备命令
                /// </summary>
                public static readonly Guid SourceDownloadToConnectedDevice = new Guid("{42545c70-5715-41de-b98d-cc3fec79f536}");

                /// <summary>
                /// 多重下载命令
                /// </summary>
                public static readonly Guid MultipleDownload = new Guid("{fe09b175-5f71-413a-b5ed-253520184b64}");

                /// <summary>
                /// 热重置当前项目命令
                /// </summary>
                public static readonly Guid ResetWarmActiveApplication = new Guid("{d887b9d2-d1ed-4dd9-9aba-dd796ec80b4b}");

                /// <summary>
                /// 冷重置当前项目命令
                /// </summary>
                public static readonly Guid ResetColdActiveApplication = new Guid("{c25ccb8f-a743-4cbb-9ff9-697838f49e62}");

                /// <summary>
                /// 原始重置当前项目命令
                /// </summary>
                public static readonly Guid ResetOriginActiveApplication = new Guid("{ecc6fbeb-d37f-4171-887b-c07635bb6302}");

                /// <summary>
                /// 热重置所有项目命令
                /// </summary>
                public static readonly Guid ResetWarmAllApplications = new Guid("{ec6352e2-715a-4349-8004-75b09fd3adc0}");

                /// <summary>
                /// 冷重置所有项目命令
                /// </summary>
                public static readonly Guid ResetColdAllApplications = new Guid("{e43329ca-ce4d-4368-b345-733b89fa4557}");

                /// <summary>
                /// 原始重置设备无命令
                /// </summary>
                public static readonly Guid ResetOriginDeviceNone = new Guid("{ec20a2f0-fa6f-488d-8b1b-3fe5fafac6b5}");

                /// <summary>
                /// 仿真当前项目命令
                /// </summary>
                public static readonly Guid SimulationActiveApplication = new Guid("{515e05ec-aece-47d7-98a6-5c582ba392fb}");

                /// <summary>
                /// 启用模拟命令
                /// </summary>
                public static readonly Guid SwitchSimulationMode = new Guid("{b74a8b9c-0335-4303-a2cc-27034ba12fb6}");

                /// <summary>
                /// 设置活动路径命令
                /// </summary>
                public static readonly Guid SetActivePath = new Guid("{9f63b399-3ea1-4e38-afc2-a7b042bc29df}");

                /// <summary>
                /// 添加设备命令
                /// </summary>
                public static readonly Guid AddDevice = new Guid("{4879aa57-2806-4e89-b881-2a9a021a0e8c}");

                /// <summary>
                /// 按地址扫描设备命令
                /// </summary>
                public static readonly Guid ScanForDeviceByAddress = new Guid("{a7b4adcf-98fe-4f29-aacd-f23422cde222}");

                /// <summary>
                /// 按名称扫描设备命令
                /// </summary>
                public static readonly Guid ScanForDeviceByName = new Guid("{35628516-e52e-47c3-a189-cb21fd417380}");

                /// <summary>
                /// 按IP地址扫描设备命令
                /// </summary>
                public static readonly Guid ScanForDeviceByIPAddress = new Guid("{7393b1f2-ee94-46ae-b58f-d93a24c2b847}");

                /// <summary>
                /// 更改设备名称命令
                /// </summary>
                public static readonly Guid ChangeDeviceName = new Guid("{a101e9ea-181f-4f34-b417-59e36089bf09}");

                /// <summary>
                /// 发送回显服务命令
                /// </summary>
                public static readonly Guid SendEchoService = new Guid("{a3e5a0d0-32d6-49de-8823-2aec8e7f1a24}");

                /// <summary>
                /// 删除选定设备命令
                /// </summary>
                public static readonly Guid DeleteSelectedDevice = new Guid("{6245bbb6-d3ff-447d-a4ac-f4fc9c2b0b64}");

                /// <summary>
                /// 添加网关命令
                /// </summary>
                public static readonly Guid AddGateway = new Guid("{6fe816a8-5b43-48b0-9020-5061d0a97647}");

                /// <summary>
                /// 扫描网络命令
                /// </summary>
                public static readonly Guid ScanNetwork = new Guid("{ddee7c46-285a-447d-a1f2-7957e324dea5}");

                /// <summary>
                /// 编辑网关命令
                /// </summary>
                public static readonly Guid EditGateway = new Guid("{284b1a83-0ed5-48ba-9b3d-12d1616d2f5d}");

                /// <summary>
                /// 配置本地网关命令
                /// </summary>
                public static readonly Guid ConfigureTheLocalGateway = new Guid("{cd05dc11-af96-4815-b6bc-ae2739f9be9f}");

                /// <summary>
                /// 添加顶层接口命令
                /// </summary>
                public static readonly Guid AddTopLevelInterface = new Guid("{4ce6d9ee-fa9f-4674-885f-0b095c6ad30c}");

                /// <summary>
                /// 添加子级接口命令
                /// </summary>
                public static readonly Guid AddSubLevelInterface = new Guid("{b65bc14d-f685-44c4-8830-c59036ea12e3}");

                /// <summary>
                /// 添加配置设置命令
                /// </summary>
                public static readonly Guid AddConfigurationSetting = new Guid("{3dcff463-8241-4096-9a2c-4447417832e9}");

                /// <summary>
                /// 从设备中删除项目命令
                /// </summary>
                public static readonly Guid DeleteApplicationFromDevice = new Guid("{ec0de984-12e7-462c-b2f4-1dd7c5ac7537}");

                /// <summary>
                /// 安全操作命令类型
                /// </summary>
                public static class Security
                {
                    /// <summary>
                    /// 注销当前设备用户命令
                    /// </summary>
                    public static readonly Guid LogoffCurrentDeviceUser = new Guid("{ab1f8435-ce2e-4a75-af9e-26e3dfbd9e2c}");

                    /// <summary>
                    /// 添加设备用户命令
                    /// </summary>
                    public static readonly Guid AddDeviceUser = new Guid("{0de2be1f-b649-4b00-a3e9-aa1ac6209806}");

                    /// <summary>
                    /// 更改密码设备用户命令
                    /// </summary>
                    public static readonly Guid ChangePasswordDeviceUser = new Guid("{b2d833cc-c429-4305-8a62-4effeea604e5}");

                    /// <summary>
                    /// 移除设备用户命令
                    /// </summary>
                    public static readonly Guid RemoveDeviceUser = new Guid("{81fc1dbd-081a-4027-ae70-182c55192798}");
                }

                /// <summary>
                /// 操作模式命令类型
                /// </summary>
                public static class OperatingMode
                {
                    /// <summary>
                    /// 调试模式命令
                    /// </summary>
                    public static readonly Guid Debug = new Guid("{f1957746-e8f9-43d4-91f0-5edd7c57e38e}");

                    /// <summary>
                    /// 锁定模式命令
                    /// </summary>
                    public static readonly Guid Locked = new Guid("{c39db5b0-9e3e-463c-9fbe-ea760895a195}");

                    /// <summary>
                    /// 操作模式命令
                    /// </summary>
                    public static readonly Guid Operational = new Guid("{12434183-b7b6-4e9b-b754-81e2c13b2dd2}");
                }

                /// <summary>
                /// 设备配置命令类型
                /// </summary>
                public static class DeviceConfiguration
                {
                    /// <summary>
                    /// DTM标准功能命令
                    /// </summary>
                    public static readonly Guid DtmStandardFunctions = new Guid("{a4d7c288-b07e-4a36-9ccf-0b501d10699f}");

                    /// <summary>
                    /// DTM功能命令
                    /// </summary>
                    public static readonly Guid DtmFunctions = new Guid("{d780e95a-9f7f-474a-828c-9aeeb2b2e118}");

                    /// <summary>
                    /// DTM根元素文档命令
                    /// </summary>
                    public static readonly Guid DtmRootElementDocumentation = new Guid("{18c3647e-10f6-4cd9-b91e-66a48758cb77}");

                    /// <summary>
                    /// 导出DTM命令
                    /// </summary>
                    public static readonly Guid ExportDtm = new Guid("{a5e16b1b-b0e9-4645-a084-ec17b9eeb69e}");

                    /// <summary>
                    /// 导入DTM命令
                    /// </summary>
                    public static readonly Guid ImportDtm = new Guid("{90105dd8-2e8f-410a-9774-afc90030b8ec}");

                    /// <summary>
                    /// 检查DTM实例命令
                    /// </summary>
                    public static readonly Guid CheckDtmInstances = new Guid("{a976797e-d088-4fe0-9709-d04ef7f68e3f}");

                    /// <summary>
                    /// 转到在线命令
                    /// </summary>
                    public static readonly Guid GoOnline = new Guid("{93426757-3488-4cb2-b0b7-8351451cdc6a}");

                    /// <summary>
                    /// 转到离线命令
                    /// </summary>
                    public static readonly Guid GoOffline = new Guid("{c2b8fb4c-11ec-43a5-8ccb-6639190bcbd2}");

                    /// <summary>
                    /// 子参数下载命令
                    /// </summary>
                    public static readonly Guid ChildParameterDownload = new Guid("{979785ef-8ce9-4d27-9ee2-335c68d2eab7}");

                    /// <summary>
                    /// 参数下载命令
                    /// </summary>
                    public static readonly Guid ParameterDownload = new Guid("{b151f132-57e4-4813-a227-bcb1c76f97ee}");

                    /// <summary>
                    /// 参数上传命令
                    /// </summary>
                    public static readonly Guid ParameterUpload = new Guid("{f5793d5b-11b2-46aa-9c01-97dfe0fe6fd0}");

                    /// <summary>
                    /// 取消传输命令
                    /// </summary>
                    public static readonly Guid ParameterCancelTransfer = new Guid("{7612370f-1d8b-4cdd-8634-aa6336984a51}");
                }
            }

            /// <summary>
            /// 调试操作命令类型
            /// </summary>
            public static class Debug
            {
                /// <summary>
                /// 启动项目命令
                /// </summary>
                public static readonly Guid StartActiveApplication = new Guid("{b534bc77-e731-47a3-8a5e-93c57ed3e2a2}");

                /// <summary>
                /// 停止项目命令
                /// </summary>
                public static readonly Guid StopActiveApplication = new Guid("{fd2ae898-05a5-478c-9b31-20c0c112cab1}");

                /// <summary>
                /// 单周期项目命令
                /// </summary>
                public static readonly Guid SingleCycleActiveApplication = new Guid("{285207b7-3503-4338-9c8d-b73c42d99ee3}");

                /// <summary>
                /// 新建断点命令
                /// </summary>
                public static readonly Guid NewBreakpoint = new Guid("{48764ee6-13fc-4fbb-9d39-a0acc26fbf41}");

                /// <summary>
                /// 新建数据断点命令
                /// </summary>
                public static readonly Guid NewDataBreakpoint = new Guid("{a7189c5b-c8da-42c5-8e21-903286a5d471}");

                /// <summary>
                /// 编辑断点命令
                /// </summary>
                public static readonly Guid EditBreakpoint = new Guid("{8de52f68-1388-4fc5-b2e1-d640c4c5a3d6}");

                /// <summary>
                /// 切换断点命令
                /// </summary>
                public static readonly Guid ToggleBreakpoint = new Guid("{16992649-ce8c-42ab-8650-1fc941f95afe}");

                /// <summary>
                /// 禁用断点命令
                /// </summary>
                public static readonly Guid DisableBreakpoint = new Guid("{79f0a788-5e37-4f60-8c12-a320b09194c1}");

                /// <summary>
                /// 启用断点命令
                /// </summary>
                public static readonly Guid EnableBreakpoint = new Guid("{54cbcd5f-8edb-4261-90c2-9d3b83758b58}");

                /// <summary>
                /// 单步跳过命令
                /// </summary>
                public static readonly Guid StepOver = new Guid("{0e79e9b0-7516-456f-b201-c056a02c4876}");

                /// <summary>
                /// 单步进入命令
                /// </summary>
                public static readonly Guid StepInto = new Guid("{12289edb-4f13-400c-9e9d-35aa46946c51}");

                /// <summary>
                /// 单步跳出命令
                /// </summary>
                public static readonly Guid StepOut = new Guid("{417b5c5c-2bb4-4eb6-b19d-4513281bacb0}");

                /// <summary>
                /// 运行到光标命令
                /// </summary>
                public static readonly Guid RunToCursor = new Guid("{3040e1af-a3d0-444f-8905-db5643f7bfbc}");

                /// <summary>
                /// 设置下一条语句命令
                /// </summary>
                public static readonly Guid SetNextStatement = new Guid("{d7690922-1594-4dfa-8260-8a14213cf7f2}");

                /// <summary>
                /// 显示下一条语句命令
                /// </summary>
                public static readonly Guid ShowNextStatement = new Guid("{0d232328-c966-41a2-9869-b86ed063b225}");

                /// <summary>
                /// 写入值命令
                /// </summary>
                public static readonly Guid WriteValuesActiveApplication = new Guid("{975591c7-7bc5-46ee-9b49-2940d6c13003}");

                /// <summary>
                /// 强制值命令
                /// </summary>
                public static readonly Guid ForceValuesActiveApplication = new Guid("{dcda7402-d805-460d-ab87-48c4a3d31c37}");

                /// <summary>
                /// 取消强制命令
                /// </summary>
                public static readonly Guid UnforceValuesActiveApplication = new Guid("{e2427937-56d2-4699-a2e8-1007d9620ce4}");

                /// <summary>
                /// 将所有强制值添加到监视列表命令
                /// </summary>
                public static readonly Guid AddAllForcesToWatchlist = new Guid("{8ee117eb-a14c-48f2-aef6-e44c5b2a6931}");

                /// <summary>
                /// 写入所有选定项目的值命令
                /// </summary>
                public static readonly Guid WriteAllValuesSelectedApplication = new Guid("{e0e61d96-c56d-4129-a041-8a9768426da7}");

                /// <summary>
                /// 强制所有选定项目的值命令
                /// </summary>
                public static readonly Guid ForceAllValuesSelectedApplication = new Guid("{92bd0446-3916-48cc-a50b-9e445ea4f21d}");

                /// <summary>
                /// 取消所有选定项目的强制值命令
                /// </summary>
                public static readonly Guid UnforceAllValuesSelectedApplication = new Guid("{fcd3d68c-509a-4c36-8925-d9422c68c437}");

                /// <summary>
                /// 启用流控制命令
                /// </summary>
                public static readonly Guid ToggleFlowControlMode = new Guid("{3e908575-08b7-4d45-a7e0-3a74a456c403}");

                /// <summary>
                /// 核心转储操作命令类型
                /// </summary>
                public static class CoreDump
                {
                    /// <summary>
                    /// 创建核心转储命令
                    /// </summary>
                    public static readonly Guid CreateCoreDump = new Guid("{98e47539-7806-42d2-80a2-3a052944d468}");

                    /// <summary>
                    /// 加载核心转储命令
                    /// </summary>
                    public static readonly Guid LoadCoreDump = new Guid("{09378f3a-5156-4ef1-85ae-9d06b5e5a6ef}");

                    /// <summary>
                    /// 从核心转储加载设备日志命令
                    /// </summary>
                    public static readonly Guid LoadDeviceLogFromCoreDump = new Guid("{777fa26b-dbe6-434e-a72d-00ca7ff0907f}");

                    /// <summary>
                    /// 关闭核心转储命令
                    /// </summary>
                    public static readonly Guid CloseCoreDump = new Guid("{7b3bd753-4e10-4dfa-a71a-a4b2e640a5bc}");
                }

                /// <summary>
                /// 显示模式命令类型
                /// </summary>
                public static class DisplayMode
                {
                    /// <summary>
                    /// 二进制模式命令
                    /// </summary>
                    public static readonly Guid Binary = new Guid("{5f5ed4ad-72e1-4d7c-b638-2dc19ecfa5bc}");

                    /// <summary>
                    /// 十进制模式命令
                    /// </summary>
                    public static readonly Guid Decimal = new Guid("{6a2e1650-7459-4a0f-8e38-45ee2e80cd95}");

                    /// <summary>
                    /// 十六进制模式命令
                    /// </summary>
                    public static readonly Guid Hexadecimal = new Guid("{b8b0b06c-daf4-4fa8-9ec2-5826bd8e15c6}");
                }
            }

            /// <summary>
            /// 工具操作命令类型
            /// </summary>
            public static class Tools
            {
                /// <summary>
                /// 包管理器命令
                /// </summary>
                public static readonly Guid PackageManager = new Guid("{7d20f8e2-a557-47ff-abab-70d417887ac3}");

                /// <summary>
                /// 库存储库命令
                /// </summary>
                public static readonly Guid LibraryRepository = new Guid("{c748310a-0784-46c2-8475-0439c495869b}");

                /// <summary>
                /// 设备存储库命令
                /// </summary>
                public static readonly Guid DeviceRepository = new Guid("{9790ad8b-5ecd-4840-8cce-be68aaf1d5e9}");

                /// <summary>
                /// 可视元素存储库命令
                /// </summary>
                public static readonly Guid VisualElementRepository = new Guid("{3841219e-e84b-4c48-bc1d-1384b84a4dc6}");

                /// <summary>
                /// 可视样式存储库命令
                /// </summary>
                public static readonly Guid VisualizationStyleRepository = new Guid("{90fc44e5-75a1-474f-9385-e829baab7b53}");

                /// <summary>
                /// 许可证存储库命令
                /// </summary>
                public static readonly Guid LicenseRepository = new Guid("{2ce5552c-3f08-4fe4-bd85-e76d04c89a27}");

                /// <summary>
                /// 许可证管理器命令
                /// </summary>
                public static readonly Guid LicenseManager = new Guid("{6b980099-a6e4-429b-9f64-c2c5191f2440}");

                /// <summary>
                /// 自定义命令
                /// </summary>
                public static readonly Guid Customize = new Guid("{98f9e1bd-125f-4590-96a9-24150e53c5bf}");

                /// <summary>
                /// 选项命令
                /// </summary>
                public static readonly Guid Options = new Guid("{3e80809e-1bbe-4f49-8667-74991e16fe82}");

                /// <summary>
                /// 导入和导出选项命令
                /// </summary>
                public static readonly Guid ImportAndExportOptions = new Guid("{73c3e5ee-5d7e-425f-880d-04934c7cb323}");

                /// <summary>
                /// 设备读取器命令
                /// </summary>
                public static readonly Guid DeviceReader = new Guid("{175b97f1-5f52-4b7d-ad42-ee21dfb5b840}");

                /// <summary>
                /// 脚本操作命令类型
                /// </summary>
                public static class Scripting
                {
                    /// <summary>
                    /// 执行脚本文件命令
                    /// </summary>
                    public static readonly Guid ExecuteScriptFile = new Guid("{974e36d0-d2ed-4dcc-9505-2e4f2fb9c70d}");

                    /// <summary>
                    /// 启用脚本追踪命令
                    /// </summary>
                    public static readonly Guid EnableScriptTracing = new Guid("{016de37c-8107-4b72-ad6b-f84775a45d44}");

                    /// <summary>
                    /// 脚本命令类型
                    /// </summary>
                    public static class Scripts
                    {
                        /// <summary>
                        /// 脚本A命令
                        /// </summary>
                        public static readonly Guid A = new Guid("{69a25ff7-1630-4169-9a82-3e2776426487}");

                        /// <summary>
                        /// 脚本B命令
                        /// </summary>
                        public static readonly Guid B = new Guid("{c53c2b61-976b-49f7-a24a-90b99addca7d}");

                        /// <summary>
                        /// 脚本C命令
                        /// </summary>
                        public static readonly Guid C = new Guid("{82357d9d-824a-4056-a0af-3ec60e9bb6ec}");

                        /// <summary>
                        /// 脚本D命令
                        /// </summary>
                        public static readonly Guid D = new Guid("{61d39ae4-2048-4df2-8101-225ac3022235}");

                        /// <summary>
                        /// 脚本E命令
                        /// </summary>
                        public static readonly Guid E = new Guid("{dc4b5558-f1fa-49da-a2fc-81029bb50a98}");

                        /// <summary>
                        /// 脚本F命令
                        /// </summary>
                        public static readonly Guid F = new Guid("{9de3537c-95db-4140-9987-7b20186f0c53}");

                        /// <summary>
                        /// 脚本G命令
                        /// </summary>
                        public static readonly Guid G = new Guid("{734c40ed-5686-4e09-9e35-1555d736d622}");

                        /// <summary>
                        /// 脚本H命令
                        /// </summary>
                        public static readonly Guid H = new Guid("{fb344cf3-02aa-4d8f-8f07-348189c78995}");

                        /// <summary>
                        /// 脚本I命令
                        /// </summary>
                        public static readonly Guid I = new Guid("{60943ab6-ea7a-4d4a-a145-2b9d3a7a6b20}");

                        /// <summary>
                        /// 脚本J命令
                        /// </summary>
                        public static readonly Guid J = new Guid("{04e26429-5ced-4180-a2ae-9bc3aa6645f2}");

                        /// <summary>
                        /// 脚本K命令
                        /// </summary>
                        public static readonly Guid K = new Guid("{4bd3469a-dc77-4433-ac1e-0fd2f73c9db1}");

                        /// <summary>
                        /// 脚本L命令
                        /// </summary>
                        public static readonly Guid L = new Guid("{5fd900c0-1dae-48b8-8d98-598f5ffc67b5}");

                        /// <summary>
                        /// 脚本M命令
                        /// </summary>
                        public static readonly Guid M = new Guid("{abf0377c-b942-43b8-a2c4-0ae3eb3e70a9}");

                        /// <summary>
                        /// 脚本N命令
                        /// </summary>
                        public static readonly Guid N = new Guid("{36852754-42b0-4bc3-8946-aac1fd5c0c07}");

                        /// <summary>
                        /// 脚本O命令
                        /// </summary>
                        public static readonly Guid O = new Guid("{83090639-60f6-461c-aa76-16991219d4b9}");

                        /// <summary>
                        /// 脚本P命令
                        /// </summary>
                        public static readonly Guid P = new Guid("{a9b65152-0c1c-458c-bef7-655dc955aea8}");

                        /// <summary>
                        /// 脚本Q命令
                        /// </summary>
                        public static readonly Guid Q = new Guid("{30332ba1-5bdc-46e2-b395-b7cbd7c938cf}");

                        /// <summary>
                        /// 脚本R命令
                        /// </summary>
                        public static readonly Guid R = new Guid("{424fae55-05cd-429a-af63-0c2a1a7a0347}");

                        /// <summary>
                        /// 脚本S命令
                        /// </summary>
                        public static readonly Guid S = new Guid("{4cd726c9-2a74-46e7-8429-4994b005fcd5}");

                        /// <summary>
                        /// 脚本T命令
                        /// </summary>
                        public static readonly Guid T = new Guid("{2f5c43ea-5ae9-4953-be64-2852757a64f4}");

                        /// <summary>
                        /// 脚本U命令
                        /// </summary>
                        public static readonly Guid U = new Guid("{1da7a098-c6a1-4e65-8661-376fcffdfe35}");

                        /// <summary>
                        /// 脚本V命令
                        /// </summary>
                        public static readonly Guid V = new Guid("{c19800a9-d11c-42e3-b0fe-2fd55c2eb8b0}");

                        /// <summary>
                        /// 脚本W命令
                        /// </summary>
                        public static readonly Guid W = new Guid("{43ffc3ce-a574-40a6-9016-6ff50f80fe78}");

                        /// <summary>
                        /// 脚本X命令
                        /// </summary>
                        public static readonly Guid X = new Guid("{9f778172-f7be-41de-9be0-cf8a964344e0}");

                        /// <summary>
                        /// 脚本Y命令
                        /// </summary>
                        public static readonly Guid Y = new Guid("{be9982e1-c23f-4080-973b-28f2124f89ac}");

                        /// <summary>
                        /// 脚本Z命令
                        /// </summary>
                        public static readonly Guid Z = new Guid("{5210847c-98b3-4a56-93d3-234e03996c5c}");

                        /// <summary>
                        /// 无效名称命令
                        /// </summary>
                        public static readonly Guid InvalidName = new Guid("{ade5b54c-58ed-4855-a7b1-3f6b0ad17cdc}");
                    }
                }
            }

            /// <summary>
            /// 组合器命令类型
            /// </summary>
            public static class Composer
            {
                /// <summary>
                /// 生成命令
                /// </summary>
                public static readonly Guid Generate = new Guid("{917acb80-e8a4-4c60-b3c5-c6289b9b9687}");

                /// <summary>
                /// 生成并登录命令
                /// </summary>
                public static readonly Guid GenerateBuildAndLogin = new Guid("{b91a3aa4-5445-480c-96c9-8e10b03378e1}");

                /// <summary>
                /// 扫描命令
                /// </summary>
                public static readonly Guid Scan = new Guid("{32b0eb92-ce70-43b8-83d8-1aeacd8181e2}");

                /// <summary>
                /// 将模块库添加到项目命令
                /// </summary>
                public static readonly Guid AddModuleLibraryToProject = new Guid("{d1479a9d-ba1c-4f99-ae10-924504b5d862}");

                /// <summary>
                /// 生成器配置命令
                /// </summary>
                public static readonly Guid GeneratorConfiguration = new Guid("{dd6b0770-eadf-4a04-be59-e7fbbe928da8}");

                /// <summary>
                /// 检查未知条目命令
                /// </summary>
                public static readonly Guid CheckForUnkownEntries = new Guid("{981c0825-b7de-4ec2-8e82-1ae092b5c28c}");

                /// <summary>
                /// 签名所有选定模块命令
                /// </summary>
                public static readonly Guid SignAllSelectedModules = new Guid("{97e0dafc-9997-4dbf-ba07-932df6c9844c}");

                /// <summary>
                /// 添加顶级模块实例命令
                /// </summary>
                public static readonly Guid AddToplevelModuleInstance = new Guid("{aeec5feb-245f-4bc9-a5a8-bcb56d19ca8c}");

                /// <summary>
                /// 添加子模块实例命令
                /// </summary>
                public static readonly Guid AddSubmoduleInstance = new Guid("{c503703d-87b9-4bc2-9135-687336c7e898}");

                /// <summary>
                /// 引用模块实例命令
                /// </summary>
                public static readonly Guid ReferenceModuleInstance = new Guid("{88da4a12-ae27-4a2c-a89a-9884427899fc}");

                /// <summary>
                /// 列出所有引用命令
                /// </summary>
                public static readonly Guid ListAllReferences = new Guid("{094c2af3-bcf4-4bc5-b677-321ea6da764d}");

                /// <summary>
                /// 显示模块引用视图命令
                /// </summary>
                public static readonly Guid ShowModuleReferencesView = new Guid("{75ff31ca-b1fa-4947-9f5b-d32fc87657d6}");

                /// <summary>
                /// 更新模块实例命令
                /// </summary>
                public static readonly Guid UpdateModuleInstance = new Guid("{ec0a0269-2ad0-447c-b553-8f799aeb97e6}");

                /// <summary>
                /// 更新所有实例命令
                /// </summary>
                public static readonly Guid UpdateAllInstances = new Guid("{d7716e93-8620-433e-bcb4-e0e2c5fb9ed9}");

                /// <summary>
                /// 创建扩展模块命令
                /// </summary>
                public static readonly Guid CreateExtensionModule = new Guid("{c359b64c-3121-4ec9-ac63-7935f9d6be9a}");

                /// <summary>
                /// 隐藏空的可选插槽命令
                /// </summary>
                public static readonly Guid HideEmptyOptionalSlots = new Guid("{b54e8177-8d3d-4b20-ac21-dd29f8d7c016}");

                /// <summary>
                /// 显示隐藏的插槽命令
                /// </summary>
                public static readonly Guid ShowHiddenSlots = new Guid("{71a572d0-95b0-4bd7-8e62-98e3185ba148}");

                /// <summary>
                /// 上移命令
                /// </summary>
                public static readonly Guid MoveUp = new Guid("{e8bad280-939d-4bd4-98ea-54b8578e7c95}");

                /// <summary>
                /// 下移命令
                /// </summary>
                public static readonly Guid MoveDown = new Guid("{09b29d04-49f8-4e81-b74d-edbaf9249105}");

                /// <summary>
                /// 映射IO命令
                /// </summary>
                public static readonly Guid MapIOs = new Guid("{bd2b5bd3-d4a7-4106-8048-b1080bf254f2}");

                /// <summary>
                /// 创建缺失的文本列表条目命令
                /// </summary>
                public static readonly Guid CreateMissingTextListEntries = new Guid("{3df3488f-3f58-42c1-8d92-7f920fcd6603}");

                /// <summary>
                /// 创建缺失的图像池条目命令
                /// </summary>
                public static readonly Guid CreateMissingImagePoolEntries = new Guid("{f8fd87a8-01c0-43ed-9dac-7d48838cb776}");

                /// <summary>
                /// 从选定的功能块创建模块命令
                /// </summary>
                public static readonly Guid CreateModuleFromSelectedFB = new Guid("{0c5ba7cf-2156-4b7c-bd4f-e365013d6f16}");

                /// <summary>
                /// 转到目标命令
                /// </summary>
                public static readonly Guid GoToTarget = new Guid("{185c9b2f-890c-4e9d-8aa2-769c5442ee8d}");

                /// <summary>
                /// 转到定义命令
                /// </summary>
                public static readonly Guid GoToDefinition = new Guid("{e7f85b26-3f14-44e0-9d95-d5690bbf2658}");

                /// <summary>
                /// 设置跳转引用命令
                /// </summary>
                public static readonly Guid SetJumpReference = new Guid("{4df7182d-b5a8-46aa-9452-e43f8838ea3f}");

                /// <summary>
                /// 设置引用命令
                /// </summary>
                public static readonly Guid SetReference = new Guid("{9732ea69-46ec-47a9-807e-c952d98426f6}");

                /// <summary>
                /// 在已关闭子序列后添加步骤命令
                /// </summary>
                public static readonly Guid AddStepAfterClosedSubsequences = new Guid("{ad75e779-432d-442f-92c5-43077c17c7d6}");

                /// <summary>
                /// 在后面添加步骤命令
                /// </summary>
                public static readonly Guid AddStepAfter = new Guid("{1a10a0d9-deee-4a5b-9460-8e7b8534bd44}");

                /// <summary>
                /// 添加注释命令
                /// </summary>
                public static readonly Guid AddComment = new Guid("{09b025b6-2bd0-4153-8f5b-affa3eda88fb}");

                /// <summary>
                /// 选择模块实例命令
                /// </summary>
                public static readonly Guid SelectModuleInstance = new Guid("{3efc87a9-b0fb-43ff-aad3-fb71a32a781c}");

                /// <summary>
                /// 切换断点命令
                /// </summary>
                public static readonly Guid ToggleBreakpoint = new Guid("{4be620f9-7ed8-4b72-96a8-aa252c4c07a5}");

                /// <summary>
                /// 将活动断点移动到下一步命令
                /// </summary>
                public static readonly Guid ActiveBreakpointsToNextStep = new Guid("{511263bb-d091-40aa-b85d-3e97d17e84b6}");

                /// <summary>
                /// 将视图中心移动到断点命令
                /// </summary>
                public static readonly Guid CenterViewToBreakpoints = new Guid("{e4a50f87-08d7-45e5-ba05-d9b0800ae85e}");

                /// <summary>
                /// 通配符选择命令
                /// </summary>
                public static readonly Guid WildcardSelection = new Guid("{2f1a1d38-b8d9-4b73-824c-1737e859aa65}");

                /// <summary>
                /// 移除IO映射命令
                /// </summary>
                public static readonly Guid RemovesIOMappings = new Guid("{cb199140-b2ad-4780-b313-d59fb5f087e1}");

                /// <summary>
                /// 创建宏模块命令
                /// </summary>
                public static readonly Guid CreateMacroModule = new Guid("{8ba25795-3425-47e0-97db-c52fd683749b}");

                /// <summary>
                /// 转到模块功能块命令
                /// </summary>
                public static readonly Guid GotoModuleFB = new Guid("{8165a51a-a9d1-488f-b918-3862a2aac4d3}");

                /// <summary>
                /// 转到模块实例命令
                /// </summary>
                public static readonly Guid GoToModuleInstance = new Guid("{fae24103-e3d8-46c8-a23e-b1464cafd019}");

                /// <summary>
                /// 差异参数值命令
                /// </summary>
                public static readonly Guid DifferingParameterValues = new Guid("{43f6f72b-cf2b-4f2d-85ef-6d05e91d6e1f}");

                /// <summary>
                /// 重置顶级选项卡文本命令
                /// </summary>
                public static readonly Guid ResetTextOfToplevelTabs = new Guid("{e559831b-9a4c-498d-b8f7-1a14b7bd1234}");

                /// <summary>
                /// 创建数据日志管理器命令
                /// </summary>
                public static readonly Guid CreateDataLogManager = new Guid("{542f125b-ccd7-4a60-8f01-6b63e6504d84}");

                /// <summary>
                /// 创建持久化管理器命令
                /// </summary>
                public static readonly Guid CreatePersistenceManager = new Guid("{6e9bb326-c01b-45ee-8df8-e686fe123def}");
            }

            /// <summary>
            /// 窗口操作命令类型
            /// </summary>
            public static class Window
            {
                /// <summary>
                /// 下一个编辑器命令
                /// </summary>
                public static readonly Guid NextEditor = new Guid("{488224f9-d71a-47a6-8d7b-aa9116ab3b7a}");

                /// <summary>
                /// 上一个编辑器命令
                /// </summary>
                public static readonly Guid PreviousEditor = new Guid("{5df425b5-cad5-4277-9613-fec44ae43f52}");

                /// <summary>
                /// 关闭编辑器命令
                /// </summary>
                public static readonly Guid CloseEditor = new Guid("{6c40286f-cfb5-414f-b204-04a8cc91f403}");

                /// <summary>
                /// 关闭所有编辑器命令
                /// </summary>
                public static readonly Guid CloseAllEditors = new Guid("{7053192d-1cfa-40ad-b4b2-6e838c362b6a}");

                /// <summary>
                /// 关闭除此处外的所有编辑器命令
                /// </summary>
                public static readonly Guid CloseAllEditorsButThis = new Guid("{e689224f-106c-4145-b788-b2f66ac66a20}");

                /// <summary>
                /// 关闭非活动应用程序的所有编辑器命令
                /// </summary>
                public static readonly Guid CloseAllEditorsOfInactiveApplications = new Guid("{0172e873-4b9e-407e-8707-045498e24c3d}");

                /// <summary>
                /// 重置窗口布局命令
                /// </summary>
                public static readonly Guid ResetWindowLayout = new Guid("{1ce18f41-c205-4cb3-a28d-0b8fc7a794ad}");

                /// <summary>
                /// 在导航器中选择对象命令
                /// </summary>
                public static readonly Guid SelectObjectInNavigator = new Guid("{40456f7f-b524-4d0b-a554-44504113965c}");

                /// <summary>
                /// 在导航器中选择父对象命令
                /// </summary>
                public static readonly Guid SelectParentObjectInNavigator = new Guid("{64f5ee05-fa53-4dd3-9f90-70b813442f4c}");

                /// <summary>
                /// 新建水平选项卡组命令
                /// </summary>
                public static readonly Guid NewHorizontalTabGroup = new Guid("{6123d86d-029c-402e-8a33-fc823e57d02b}");

                /// <summary>
                /// 新建垂直选项卡组命令
                /// </summary>
                public static readonly Guid NewVerticalTabGroup = new Guid("{53e779a9-4d53-4999-a7b8-e5a88a5a6b34}");

                /// <summary>
                /// 浮动命令
                /// </summary>
                public static readonly Guid Float = new Guid("{7fec924d-b521-4a4f-9d1a-07d23c774f33}");

                /// <summary>
                /// 停靠命令
                /// </summary>
                public static readonly Guid Dock = new Guid("{09018b75-686e-4371-bf94-a4c6939fdff5}");

                /// <summary>
                /// 自动隐藏命令
                /// </summary>
                public static readonly Guid AutoHide = new Guid("{51c48cf0-0e09-4533-aa10-502150eb4d9d}");

                /// <summary>
                /// 下一个窗格命令
                /// </summary>
                public static readonly Guid NextPane = new Guid("{7b061d57-120e-4897-b840-7e3251ec70a2}");

                /// <summary>
                /// 上一个窗格命令
                /// </summary>
                public static readonly Guid PreviousPane = new Guid("{1be534fc-2cba-43d3-a9a6-f925d9b6fe5c}");

                /// <summary>
                /// 切换第一个窗格命令
                /// </summary>
                public static readonly Guid ToggleFirstPane = new Guid("{edc5891d-22c6-460f-9d58-6f7d30d5f928}");

                /// <summary>
                /// 切换第二个窗格命令
                /// </summary>
                public static readonly Guid ToggleSecondPane = new Guid("{a43ebcfc-17a2-40c1-82b5-0cfeec258f4e}");

                /// <summary>
                /// 窗口1命令
                /// </summary>
                public static readonly Guid _1Window1 = new Guid("{2da43148-03ab-46bc-a4df-48dcc4c838f9}");

                /// <summary>
                /// 窗口2命令
                /// </summary>
                public static readonly Guid _2Window2 = new Guid("{5888f929-8a48-465a-89ac-c30e3d3aa095}");

                /// <summary>
                /// 窗口3命令
                /// </summary>
                public static readonly Guid _3Window3 = new Guid("{42c24446-d49a-4333-90fd-035bbc0e07ae}");

                /// <summary>
                /// 窗口4命令
                /// </summary>
                public static readonly Guid _4Window4 = new Guid("{82c8af46-39b0-454d-a717-ca5225442809}");

                /// <summary>
                /// 窗口5命令
                /// </summary>
                public static readonly Guid _5Window5 = new Guid("{fc7d0415-bfd8-4a33-8d27-b1b132836f09}");

                /// <summary>
                /// 窗口6命令
                /// </summary>
                public static readonly Guid _6Window6 = new Guid("{ec945740-b20b-42c7-bb5a-5fc6850df60f}");

                /// <summary>
                /// 窗口7命令
                /// </summary>
                public static readonly Guid _7Window7 = new Guid("{8581325c-3240-4c5e-9368-ae0b18dc6a4f}");

                /// <summary>
                /// 窗口8命令
                /// </summary>
                public static readonly Guid _8Window8 = new Guid("{e2067782-932d-4db2-8c06-c2283edfd1ee}");

                /// <summary>
                /// 窗口9命令
                /// </summary>
                public static readonly Guid _9Window9 = new Guid("{cfd7252f-7a73-4980-a75d-1cf80d9889f4}");

                /// <summary>
                /// 窗口10命令
                /// </summary>
                public static readonly Guid _10Window10 = new Guid("{b3b523d5-cc57-45a4-ac2d-d1d2d640f1d9}");

                /// <summary>
                /// 窗口列表命令
                /// </summary>
                public static readonly Guid Windows = new Guid("{9561d563-8bf4-42f5-bcea-82dbab9f85fa}");
            }

            /// <summary>
            /// 帮助操作命令类型
            /// </summary>
            public static class Help
            {
                /// <summary>
                /// 目录命令
                /// </summary>
                public static readonly Guid Contents = new Guid("{c77b06ec-960b-41b7-b53a-66fd0b835665}");

                /// <summary>
                /// 索引命令
                /// </summary>
                public static readonly Guid Index = new Guid("{fd5aed6e-7f03-49f0-90bb-b6b623bfbc13}");

                /// <summary>
                /// 搜索命令
                /// </summary>
                public static readonly Guid Search = new Guid("{91993a5c-588e-4552-a45e-a4d8a8e1b850}");

                /// <summary>
                /// ELREVIA主页命令
                /// </summary>
                public static readonly Guid ELREVIAHomepage = new Guid("{96897abe-7708-40af-b691-002366d5cacf}");

                /// <summary>
                /// 自动化联盟主页命令
                /// </summary>
                public static readonly Guid AutomationAllianceHomepage = new Guid("{e44f7974-9393-45ed-8a51-8380331a4683}");

                /// <summary>
                /// 显示使用分析数据命令
                /// </summary>
                public static readonly Guid DisplayUsageAnalysisData = new Guid("{3dc60ccd-b0c3-4dc5-baf2-84aa38da12c9}");

                /// <summary>
                /// 关于命令
                /// </summary>
                public static readonly Guid About = new Guid("{ec181567-c559-445f-b629-77e6752d12da}");
            }

            /// <summary>
            /// 凸轮操作命令类型
            /// </summary>
            public static class Cam
            {
                /// <summary>
                /// 从ASCII表读取凸轮数据命令
                /// </summary>
                public static readonly Guid ReadCamDataFromASCIITable = new Guid("{3cf0021b-6732-4212-95ff-b8800d92de14}");

                /// <summary>
                /// 将凸轮数据写入ASCII表命令
                /// </summary>
                public static readonly Guid WriteCamDataIntoASCIITable = new Guid("{18917806-7809-4176-9840-9170c61c4db5}");

                /// <summary>
                /// 读取在线凸轮文件命令
                /// </summary>
                public static readonly Guid ReadCamOnlineFile = new Guid("{894aa1f7-7e5b-4a72-bb74-93e5bb829d06}");

                /// <summary>
                /// 写入在线凸轮文件命令
                /// </summary>
                public static readonly Guid WriteCamOnlineFile = new Guid("{85e190b2-8534-4041-a719-185616504303}");

                /// <summary>
                /// 显示生成的代码命令
                /// </summary>
                public static readonly Guid DisplayGeneratedCode = new Guid("{6a1e5d38-2d0d-4ed1-832e-e5cf622e38eb}");
            }

            /// <summary>
            /// CNC操作命令类型
            /// </summary>
            public static class CNC
            {
                /// <summary>
                /// 显示预处理路径命令
                /// </summary>
                public static readonly Guid ShowPreprocessedPath = new Guid("{06ea453d-5927-49a6-9401-9655164f6843}");

                /// <summary>
                /// 显示插值点命令
                /// </summary>
                public static readonly Guid ShowInterpolationPoints = new Guid("{52e36646-a188-4c4b-a831-9b291acf3b3f}");

                /// <summary>
                /// 步进抑制命令
                /// </summary>
                public static readonly Guid StepSuppression = new Guid("{ee5bfa75-59ea-4437-8dbc-daeacdd6b908}");

                /// <summary>
                /// 显示网格命令
                /// </summary>
                public static readonly Guid ShowGrid = new Guid("{66e7a180-84c6-410c-b892-5f2cf54d731e}");

                /// <summary>
                /// 显示端点命令
                /// </summary>
                public static readonly Guid ShowEndPoints = new Guid("{4d870f0d-007c-4d0d-9bdf-deb22596fb2a}");

                /// <summary>
                /// 滚动路径视图命令
                /// </summary>
                public static readonly Guid ScrollPathView = new Guid("{25bf20a9-6c65-4afa-9c90-4d1b6597cbad}");

                /// <summary>
                /// 移动程序命令
                /// </summary>
                public static readonly Guid MoveProgram = new Guid("{33ec10ea-3503-4f83-b0a2-608ac01ae4c9}");

                /// <summary>
                /// 缩放程序命令
                /// </summary>
                public static readonly Guid ScaleProgram = new Guid("{2bdce0ff-e737-4c9d-b5fd-7742c2042a65}");

                /// <summary>
                /// 旋转程序命令
                /// </summary>
                public static readonly Guid RotateProgram = new Guid("{5d50205e-f7cb-4690-ae42-315471d4bf71}");

                /// <summary>
                /// 反向方向命令
                /// </summary>
                public static readonly Guid ReverseDirection = new Guid("{dd6fc36e-91e5-4834-a5ac-8b5ebd7eb859}");

                /// <summary>
                /// 重新编号CNC程序命令
                /// </summary>
                public static readonly Guid RenumberCNCProgram = new Guid("{d6260578-3827-41af-8045-7197513ca0dc}");

                /// <summary>
                /// 将程序写入ASCII文件命令
                /// </summary>
                public static readonly Guid WriteProgramToASCIIFile = new Guid("{665ecf38-7a22-473c-990b-8a9ba0831504}");

                /// <summary>
                /// 从ASCII文件加载程序命令
                /// </summary>
                public static readonly Guid LoadProgramFromASCIIFile = new Guid("{a5915b1b-303e-4fdf-a2e1-b359a0e1cd96}");

                /// <summary>
                /// 从DXF文件导入命令
                /// </summary>
                public static readonly Guid ImportFromDXFFile = new Guid("{574efe02-1219-4694-b70d-e51bd8bab92d}");

                /// <summary>
                /// 分析动力学命令
                /// </summary>
                public static readonly Guid AnalyzeDynamics = new Guid("{d6de1efb-110a-481c-b507-0aa1c015c056}");

                /// <summary>
                /// CNC信息命令
                /// </summary>
                public static readonly Guid CNCInfo = new Guid("{969cd8bd-c5c5-44b8-ba03-f41c52608966}");

                /// <summary>
                /// 设置变量命令
                /// </summary>
                public static readonly Guid SetVariables = new Guid("{d374416a-628f-4ec9-8b90-c245ab5c19cd}");
            }

            /// <summary>
            /// 自动化服务器命令类型
            /// </summary>
            public static class AutomationServer
            {
                /// <summary>
                /// 将项目连接到服务器命令
                /// </summary>
                public static readonly Guid ConnectProjectToServer = new Guid("{d8b9d886-eeb7-4434-bdca-0f9484710293}");

                /// <summary>
                /// 从服务器检出命令
                /// </summary>
                public static readonly Guid CheckoutFromServer = new Guid("{9b9de1de-8476-4dd5-a649-f28c4f660520}");

                /// <summary>
                /// 与服务器比较命令
                /// </summary>
                public static readonly Guid CompareWithServer = new Guid("{33964a9c-98ad-4c83-9271-d92f47628ed9}");

                /// <summary>
                /// 从服务器更新命令
                /// </summary>
                public static readonly Guid UpdateFromServer = new Guid("{9526eae9-ca19-4cba-9971-7a22871f861e}");

                /// <summary>
                /// 同步命令
                /// </summary>
                public static readonly Guid Synchronize = new Guid("{b5742453-9036-4d18-ad69-ae508b4ffbec}");

                /// <summary>
                /// 断开项目命令
                /// </summary>
                public static readonly Guid DisconnectProject = new Guid("{40d8a9c3-04fa-4997-8f77-8175c78ad3cb}");

                /// <summary>
                /// 连接边缘网关命令
                /// </summary>
                public static readonly Guid ConnectEdgeGateway = new Guid("{dec140d6-1ac2-4707-a34a-69f00b024300}");

                /// <summary>
                /// 删除缓存凭据命令
                /// </summary>
                public static readonly Guid DeleteCachedCredentials = new Guid("{3145a569-79f9-4e08-954c-9fb6e1618d75}");

                /// <summary>
                /// 启用URL处理器需要管理员权限命令
                /// </summary>
                public static readonly Guid EnableURLHandlerRequiresAdminPermissions = new Guid("{8806e7c0-6c96-494c-8d99-1f61499d3c5d}");

                /// <summary>
                /// 禁用URL处理器需要管理员权限命令
                /// </summary>
                public static readonly Guid DisableURLHandlerRequiresAdminPermissions = new Guid("{9d803c94-1a32-4afe-8435-415bcbc4a280}");
            }

            /// <summary>
            /// FTL命令类型
            /// </summary>
            public static class FTL
            {
                /// <summary>
                /// FTL同步对话框命令
                /// </summary>
                public static readonly Guid FTLSyncDialog = new Guid("{3f56e40f-a32e-493a-bc9e-e71250ea2cc7}");
            }
        }
    }
}
