/*
 * Builds a report of a REST-based iLO's Smart Array storage by walking a tree of linked JSON
 * resources. CollectSmartArrayInformation reads a discovery flag and the controller collection
 * from JSON already stored in the cmdlet's custom data. For each controller,
 * GetSmartArrayControllerDetail issues a GET and follows its links to enclosure, logical-drive and
 * disk-drive collections, and each logical drive follows its own links to disk-drive collections.
 * All fetches go through GetRESTResponse with one shared credential. A failed fetch leaves its
 * slot null and is recorded by UpdateReturnStatus in returnStatus and affectedAttributes, which
 * CollectSmartArrayInformation copies onto the result only after the whole walk has finished.
 */
using AutoMapper;
using DRARORO.Data.iLOConnector.HTTP;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Response;
using DRARORO.iLO.Communication.REST.DataEntity;
using DRARORO.iLO.Response.REST;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Linq;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Class denotes SmartArray data on REST based iLO systems
    /// </summary>
    public class RESTSmartArray
    {
        /// <summary>
        /// Supplies the connection parameter and the pre-fetched JSON in CustomData, and is passed
        /// to every log call.
        /// </summary>
        private CmdletRecord cmdletRecord;
        private Response.Connection BasicConnection;
        /// <summary>
        /// Built once in the constructor and reused for every GET issued by GetRESTResponse.
        /// </summary>
        private RISCredential RisCredential;
        /// <summary>
        /// Shared failure state for the whole walk: each UpdateReturnStatus call, at any depth,
        /// sets it to WARNING and extends its message, and CollectSmartArrayInformation copies it
        /// onto the result.
        /// </summary>
        private ReturnStatus returnStatus;

        /// <summary>
        /// Dotted paths of every resource whose fetch failed, such as
        /// Controllers[0].LogicalDrives[1]; they are moved into StatusInfo.AffectedAttribute at the
        /// end.
        /// </summary>
        private List<string> affectedAttributes;
        /// <summary>
        /// Holds whichever mapper the most recent detail method built; each detail method stores
        /// its own here before mapping, so the type maps it carries change as the walk goes deeper.
        /// </summary>
        private IMapper mapper;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cmdletRecord">cmdlet record data, which holds the input parameters, set of detailed/data lake logging objects and host the cmdlet is running</param> 
        public RESTSmartArray(CmdletRecord cmdletRecord)
        {
            this.cmdletRecord = cmdletRecord;
            // The value is cast with as, so the Connection parameter must hold a
            // Response.Connection; otherwise BasicConnection is null and the next line
            // dereferences it.
            this.BasicConnection = cmdletRecord.Parameters[CmdletParameter.TargetSetIdentifier.Connection.ToString()] as Response.Connection;
            // Address, user, password, timeout and certificate setting all come from the
            // connection, so every request in this class uses the same target and login.
            this.RisCredential = new RISCredential(this.BasicConnection.ConnectedVia, this.BasicConnection.Username, this.BasicConnection.Password, RISCommunicationType.RIS, this.BasicConnection.Timeout, this.BasicConnection.DisableCertificateAuthentication);

            // Both start empty for each instance and only grow as failures are recorded.
            returnStatus = new ReturnStatus();
            affectedAttributes = new List<string>();
        }

        /// <summary>
        /// Retrieves details on SmartController RESTful interface 
        /// </summary>
        /// <returns> SmartArrayStorageController </returns>        
        public SmartArrayStorageController CollectSmartArrayInformation()
        {
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;

            SmartArrayStorageController smartStorageController = new SmartArrayStorageController();
          
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, this.cmdletRecord);

            // Precondition: the dictionary must already contain the "SmartArrayDiscovery" entry
            // and an entry keyed by the collection type's full name, or the indexers throw
            // KeyNotFoundException.
            Dictionary<string, string> multipleJSONResponseTyeMapper = this.cmdletRecord.CustomData[CustomData.MultipleJSONResponseTyeMapper.ToString()] as Dictionary<string, string>;

            // Selects the SmartArrayDiscovery value under Oem.Hp.DeviceDiscoveryComplete in the
            // discovery JSON.
            JToken discoveryToken = JObject.Parse(multipleJSONResponseTyeMapper["SmartArrayDiscovery"]).SelectToken("['Oem'].['Hp'].['DeviceDiscoveryComplete'].['SmartArrayDiscovery']");
            // A JSON null is stored as a C# null rather than as its string form; any other token
            // is kept as its text.
            smartStorageController.SmartArrayDiscoveryStatus = (discoveryToken.Type == JTokenType.Null) ? null : discoveryToken.ToString();

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Deserializing JSON HpSmartStorageArrayControllerCollection data", Logger.Level.INFO, this.cmdletRecord);
            // The collection JSON is looked up by the CLR full name of
            // HpSmartStorageArrayControllerCollection, not by a literal key.
            HpSmartStorageArrayControllerCollection hpSmartStorageArrayControllerCollection = JsonConvert.DeserializeObject<HpSmartStorageArrayControllerCollection>(multipleJSONResponseTyeMapper[typeof(HpSmartStorageArrayControllerCollection).FullName]);

            // With Total of zero, Controllers stays unassigned and no controller requests are
            // made.
            if (hpSmartStorageArrayControllerCollection.Total > 0)
            {
                // The array is sized by Total and the loop indexes links.Member by the same
                // counter, so Member must hold at least Total entries; with Total 2, Member[0] and
                // Member[1] are fetched, and a failed one leaves a null slot.
                smartStorageController.Controllers = new SmartArrayController[hpSmartStorageArrayControllerCollection.Total];
                for (int i1 = 0; i1 < hpSmartStorageArrayControllerCollection.Total; i1++)
                {
                    smartStorageController.Controllers[i1] = GetSmartArrayControllerDetail(hpSmartStorageArrayControllerCollection, i1);
                }
            }
          
            ProcessResponse.PopulateCommonProperty(cmdletRecord, smartStorageController);
            smartStorageController.Status = returnStatus.Status;
            // Every Add to affectedAttributes follows a call that has just created or extended
            // StatusInfo, so StatusInfo is never null here when the list has entries.
            if (affectedAttributes.Count > 0)
            {
                returnStatus.StatusInfo.AffectedAttribute = affectedAttributes.ToArray();
            }
            // Status and StatusInfo are read only now, after every nested fetch has had its chance
            // to report a failure.
            smartStorageController.Status = returnStatus.Status;
            smartStorageController.StatusInfo = returnStatus.StatusInfo;

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, this.cmdletRecord);

            return smartStorageController;
        }

        // This method fetches the detailed data based on the URI present in the HpSmartStorageArrayControllerCollection class 
        private SmartArrayController GetSmartArrayControllerDetail(HpSmartStorageArrayControllerCollection smartArrayControllerCollection, int smartArrayControllerIndex)
        {
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            SmartArrayController smartArrayController = null;

            // Root of every affected-attribute path under this controller, such as Controllers[1].
            string affectedProperty = string.Format("Controllers[{0}]", smartArrayControllerIndex);

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                // State prefers Status.Health; if that reads as null it falls back to
                // Status.State, and then to null. Both reads go through Complex.ComplexGet before
                // the property is read directly. FirmwareVersion is taken from
                // FirmwareVersion.Current.VersionString the same way.
                cfg.CreateMap<HpSmartStorageArrayController, SmartArrayController>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet<string, HpSmartStorageArrayController>(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.AdapterType, opt => opt.MapFrom(src => src.AdapterType))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet<string, HpSmartStorageArrayController>(src, h => h.Status.Health) != null) ? src.Status.Health : ((Complex.ComplexGet<string, HpSmartStorageArrayController>(src, s => s.Status.State) != null) ? src.Status.State : null)));

                // Maps the nested Status object onto the response-side Status type so AutoMapper
                // can copy it with its default member matching.
                cfg.CreateMap<Communication.REST.DataEntity.Status, Response.REST.Status>();

                // With AllowNullCollections, a null source collection maps to null rather than to
                // an empty collection.
                cfg.AllowNullCollections = true;
            });

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

            // The controller's own resource comes from the collection's Member link at the given
            // index.
            RISResponse risResponse = GetRESTResponse(smartArrayControllerCollection.links.Member[smartArrayControllerIndex].href);
            if (risResponse.Status == ExecutionState.COMPLETED)
            {
                // The controller mapper is stored before mapping; the nested calls below replace
                // this.mapper afterwards, which is harmless because it is not used again in this
                // method.
                this.mapper = config.CreateMapper();

                ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageArrayController data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                HpSmartStorageArrayController hpSmartStorageArrayController = JsonConvert.DeserializeObject<HpSmartStorageArrayController>(risResponse.ResponseData);

                smartArrayController = this.mapper.Map<HpSmartStorageArrayController, SmartArrayController>(hpSmartStorageArrayController);

                // Each sub-resource link is followed only when its href is non-blank; otherwise
                // that property keeps whatever the mapper produced.
                if (!string.IsNullOrWhiteSpace(Complex.ComplexGet<string, HpSmartStorageArrayController>(hpSmartStorageArrayController, x => x.links.StorageEnclosures.href)))
                {
                    // The affected path gains the enum member name, for example
                    // Controllers[0].StorageEnclosures.
                    smartArrayController.StorageEnclosures = GetStorageEnclosureDetails(hpSmartStorageArrayController.links.StorageEnclosures.href, string.Format("{0}.{1}", affectedProperty, SmartArrayDrive.StorageEnclosures.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(Complex.ComplexGet<string, HpSmartStorageArrayController>(hpSmartStorageArrayController, x => x.links.LogicalDrives.href)))
                {
                    smartArrayController.LogicalDrives = GetLogicalDriveDetail(hpSmartStorageArrayController.links.LogicalDrives.href, string.Format("{0}.{1}", affectedProperty, SmartArrayDrive.LogicalDrives.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(Complex.ComplexGet<string, HpSmartStorageArrayController>(hpSmartStorageArrayController, x => x.links.PhysicalDrives.href)))
                {
                    smartArrayController.PhysicalDrives = GetDiskDriveDetail(hpSmartStorageArrayController.links.PhysicalDrives.href, string.Format("{0}.{1}", affectedProperty, SmartArrayDrive.PhysicalDrives.ToString()));
                }

                if (!string.IsNullOrWhiteSpace(Complex.ComplexGet<string, HpSmartStorageArrayController>(hpSmartStorageArrayController, x => x.links.UnconfiguredDrives.href)))
                {
                    // The path uses the enum name UnConfiguredDrives, so a failure here is
                    // reported as, for example, Controllers[0].UnConfiguredDrives.
                    smartArrayController.UnconfiguredDrives = GetDiskDriveDetail(hpSmartStorageArrayController.links.UnconfiguredDrives.href, string.Format("{0}.{1}", affectedProperty, SmartArrayDrive.UnConfiguredDrives.ToString()));
                }
            }
            else
            {
                // A failed controller fetch returns null for the whole controller and records the
                // path, for example Controllers[2].
                UpdateReturnStatus(currentMethod, affectedProperty, risResponse);
            }
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);

            return smartArrayController;
        }

        /// <summary>
        /// Fetches the enclosure collection first, then each member it links to, and returns an
        /// array with one slot per reported member, or null when the collection fetch fails or
        /// reports zero.
        /// </summary>
        private StorageEnclosure[] GetStorageEnclosureDetails(string storageEnclosureURL, string affectedProperty)
        {
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            StorageEnclosure[] storageEnclosure = null;
            RISResponse risResponse = null;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<HpSmartStorageEnclosure, StorageEnclosure>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet<string, HpSmartStorageEnclosure>(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet<string, HpSmartStorageEnclosure>(src, h => h.Status.Health) != null) ? src.Status.Health : ((Complex.ComplexGet<string, HpSmartStorageEnclosure>(src, s => s.Status.State) != null) ? src.Status.State : null)));

                cfg.CreateMap<Communication.REST.DataEntity.Status, Response.REST.Status>();
                cfg.AllowNullCollections = true;
            });

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

            risResponse = GetRESTResponse(storageEnclosureURL);
            // Failure of the collection fetch is recorded against the collection path itself, with
            // no index.
            if (risResponse.Status == ExecutionState.COMPLETED)
            {
                ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageStorageEnclosure data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                HpSmartStorageStorageEnclosureCollection hpSmartStorageStorageEnclosureCollection = JsonConvert.DeserializeObject<HpSmartStorageStorageEnclosureCollection>(risResponse.ResponseData);

                if (hpSmartStorageStorageEnclosureCollection.Total > 0)
                {
                    storageEnclosure = new StorageEnclosure[hpSmartStorageStorageEnclosureCollection.Total];
                    // Created once before the loop, since nothing inside the loop replaces
                    // this.mapper.
                    this.mapper = config.CreateMapper();

                    for (int i1 = 0; i1 < hpSmartStorageStorageEnclosureCollection.Total; i1++)
                    {
                        // Per-member path, for example Controllers[0].StorageEnclosures[1].
                        string affectedPropertyInner = string.Format("{0}[{1}]", affectedProperty, i1);

                        risResponse = GetRESTResponse(hpSmartStorageStorageEnclosureCollection.links.Member[i1].href);
                        if (risResponse.Status == ExecutionState.COMPLETED)
                        {
                            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageEnclosure data", affectedPropertyInner), Logger.Level.INFO, cmdletRecord);
                            HpSmartStorageEnclosure hpSmartStorageStorageEnclosure = JsonConvert.DeserializeObject<HpSmartStorageEnclosure>(risResponse.ResponseData);

                            storageEnclosure[i1] = this.mapper.Map<HpSmartStorageEnclosure, StorageEnclosure>(hpSmartStorageStorageEnclosure);
                        }
                        else
                        {
                            // A failed member leaves its slot null while later members are still
                            // fetched.
                            UpdateReturnStatus(currentMethod, affectedPropertyInner, risResponse);
                        }
                    }
                }
            }
            else
            {
                UpdateReturnStatus(currentMethod, affectedProperty, risResponse);
            }
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);

            return storageEnclosure;
        }

        // This method fetches the logical drive details based on the given collection URI 
        private LogicalDrive[] GetLogicalDriveDetail(string logicalDriveCollectionURL, string affectedProperty)
        {
            // Works like the enclosure method, but each mapped logical drive then follows up to
            // four links to disk-drive collections, each reported under its own sub-path.
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            LogicalDrive[] logicalDrive = null;
            RISResponse risResponse = null;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<HpSmartStorageLogicalDrive, LogicalDrive>()
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(src, h => h.Status.Health) != null) ? src.Status.Health : ((Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(src, s => s.Status.State) != null) ? src.Status.State : null)));

                cfg.CreateMap<Communication.REST.DataEntity.Status, Response.REST.Status>();
                cfg.AllowNullCollections = true;
            });

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

            risResponse = GetRESTResponse(logicalDriveCollectionURL);
            if (risResponse.Status == ExecutionState.COMPLETED)
            {               
                ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageLogicalDriveCollection data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                HpSmartStorageLogicalDriveCollection hpSmartStorageLogicalDriveCollection = JsonConvert.DeserializeObject<HpSmartStorageLogicalDriveCollection>(risResponse.ResponseData);

                if (hpSmartStorageLogicalDriveCollection.Total > 0)
                {
                    logicalDrive = new LogicalDrive[hpSmartStorageLogicalDriveCollection.Total];

                    for (int i1 = 0; i1 < hpSmartStorageLogicalDriveCollection.Total; i1++)
                    {                        
                        // Per-drive path, for example Controllers[0].LogicalDrives[1], used as the
                        // root for the drive-list paths below.
                        string affectedPropertyInner = string.Format("{0}[{1}]", affectedProperty, i1);
                        
                        risResponse = GetRESTResponse(hpSmartStorageLogicalDriveCollection.links.Member[i1].href);
                        if (risResponse.Status == ExecutionState.COMPLETED)
                        {
                            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageLogicalDrive data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                            HpSmartStorageLogicalDrive hpSmartStorageLogicalDrive = JsonConvert.DeserializeObject<HpSmartStorageLogicalDrive>(risResponse.ResponseData);

                            // Each drive gets the logical-drive mapper anew, because the nested
                            // GetDiskDriveDetail calls replace this.mapper with the disk-drive one.
                            this.mapper = config.CreateMapper();
                            logicalDrive[i1] = this.mapper.Map<HpSmartStorageLogicalDrive, LogicalDrive>(hpSmartStorageLogicalDrive);

                            //Check the DataDrives data availability
                            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(hpSmartStorageLogicalDrive, x => x.links.DataDrives.href)))
                            {
                                // Produces paths such as
                                // Controllers[0].LogicalDrives[1].DataDrives, and on a member
                                // failure Controllers[0].LogicalDrives[1].DataDrives[2].
                                logicalDrive[i1].DataDrives = GetDiskDriveDetail(hpSmartStorageLogicalDrive.links.DataDrives.href, string.Format("{0}.{1}", affectedPropertyInner, SmartArrayLogicalDiskDrive.DataDrives.ToString()));
                            }

                            //Check the TransientDataDrives data availability
                            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(hpSmartStorageLogicalDrive, x => x.links.TransientDataDrives.href)))
                            {
                                logicalDrive[i1].TransientDataDrives = GetDiskDriveDetail(hpSmartStorageLogicalDrive.links.TransientDataDrives.href, string.Format("{0}.{1}", affectedPropertyInner, SmartArrayLogicalDiskDrive.TransientDataDrives.ToString()));
                            }

                            //Check the ActiveSpareDrives data availability
                            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(hpSmartStorageLogicalDrive, x => x.links.ActiveSpareDrives.href)))
                            {
                                logicalDrive[i1].ActiveSpareDrives = GetDiskDriveDetail(hpSmartStorageLogicalDrive.links.ActiveSpareDrives.href, string.Format("{0}.{1}", affectedPropertyInner, SmartArrayLogicalDiskDrive.ActiveSpareDrives.ToString()));
                            }

                            //Check the StandbySpareDrives data availability
                            if (!string.IsNullOrEmpty(Complex.ComplexGet<string, HpSmartStorageLogicalDrive>(hpSmartStorageLogicalDrive, x => x.links.StandbySpareDrives.href)))
                            {
                                logicalDrive[i1].StandbySpareDrives = GetDiskDriveDetail(hpSmartStorageLogicalDrive.links.StandbySpareDrives.href, string.Format("{0}.{1}", affectedPropertyInner, SmartArrayLogicalDiskDrive.StandbySpareDrives.ToString()));
                            }
                        }
                        else
                        {
                            // A failed logical drive leaves a null slot, and none of its drive
                            // lists are fetched.
                            UpdateReturnStatus(currentMethod, affectedPropertyInner, risResponse);
                        }
                    }
                }
            }
            else
            {
                // When the collection fetch fails, the method returns null and the whole
                // LogicalDrives property stays null.
                UpdateReturnStatus(currentMethod, affectedProperty, risResponse);
            }
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);

            return logicalDrive;
        }


        // This method fetches the disk drive details based on the given collection URI 
        private DiskDrive[] GetDiskDriveDetail(string diskDriveCollectionURL, string affectedProperty)
        {
            // A leaf of the walk: fetches a disk-drive collection and then each member, making no
            // further nested calls.
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            DiskDrive[] diskDrive = null;
            RISResponse risResponse = null;

            MapperConfiguration config = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<HpSmartStorageDiskDrive, DiskDrive>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet<string, HpSmartStorageDiskDrive>(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet<string, HpSmartStorageDiskDrive>(src, h => h.Status.Health) != null) ? src.Status.Health : ((Complex.ComplexGet<string, HpSmartStorageDiskDrive>(src, s => s.Status.State) != null) ? src.Status.State : null)));


                cfg.CreateMap<Communication.REST.DataEntity.Status, Response.REST.Status>();
                cfg.AllowNullCollections = true;
            });

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

            risResponse = GetRESTResponse(diskDriveCollectionURL);
            if (risResponse.Status == ExecutionState.COMPLETED)
            {                
                ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageDiskDriveCollection data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                HpSmartStorageDiskDriveCollection hpSmartStorageDiskDriveCollection = JsonConvert.DeserializeObject<HpSmartStorageDiskDriveCollection>(risResponse.ResponseData);

                if (hpSmartStorageDiskDriveCollection.Total > 0)
                {
                    diskDrive = new DiskDrive[hpSmartStorageDiskDriveCollection.Total];
                    // Built once per call; no call inside the loop replaces this.mapper, so every
                    // member in the loop is mapped with it.
                    this.mapper = config.CreateMapper();

                    for (int i1 = 0; i1 < hpSmartStorageDiskDriveCollection.Total; i1++)
                    {
                        string affectedPropertyInner = string.Format("{0}[{1}]", affectedProperty, i1);

                        // The member count is taken from Total, so links.Member must hold at least
                        // that many entries.
                        risResponse = GetRESTResponse(hpSmartStorageDiskDriveCollection.links.Member[i1].href);
                        if (risResponse.Status == ExecutionState.COMPLETED)
                        {
                            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("{0} - Deserializing JSON HpSmartStorageDiskDrive data", affectedPropertyInner), Logger.Level.INFO, cmdletRecord);
                            HpSmartStorageDiskDrive hpSmartStorageLogicalDrive = JsonConvert.DeserializeObject<HpSmartStorageDiskDrive>(risResponse.ResponseData);

                            diskDrive[i1] = this.mapper.Map<HpSmartStorageDiskDrive, DiskDrive>(hpSmartStorageLogicalDrive);
                        }
                        else
                        {
                            // The failed disk is reported by its indexed path, and its slot stays
                            // null.
                            UpdateReturnStatus(currentMethod, affectedPropertyInner, risResponse);
                        }
                    }
                }
            }
            else
            {
                UpdateReturnStatus(currentMethod, affectedProperty, risResponse);
            }
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);

            return diskDrive;
        }

        // This method fetches the REST response based on URL and RIS credentials
        private RISResponse GetRESTResponse(string targetRelativeURL)
        {
            string currentMethod = System.Reflection.MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "Begin", Logger.Level.INFO, cmdletRecord);

            // A new connector is created for every request, using the shared log4net instance and
            // the current logging switch.
            RISConnector risConnector = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, string.Format("Fetching data from {0}", targetRelativeURL), Logger.Level.INFO, cmdletRecord);

            // Every fetch is a GET, and the href is marked as a relative URL and sent together
            // with the shared credential.
            RISRequest risRequest = new RISRequest(RisCredential, targetRelativeURL, HttpMethodType.GET, TargetURLType.Relative);
            // Callers check only Status against COMPLETED; on any other status they read Error for
            // the message and stack trace.
            RISResponse risResponse = risConnector.SendRequest(risRequest);

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, currentMethod, "End", Logger.Level.INFO, cmdletRecord);

            return risResponse;
        }

        /// <summary>
        /// Updates the return status with the affected attribute in case of any failures while fetching the details for that particular attribute
        /// </summary>
        /// <param name="methodName">Method updating the error status</param>
        /// <param name="affectedPropertyName">affected property name</param>
        /// <param name="risResponse">REST response returned from iLO </param>  
        private void UpdateReturnStatus(string methodName, string affectedPropertyName, RISResponse risResponse)
        {
            // Any single failed fetch lowers the overall result to WARNING, while the rest of the
            // walk continues.
            returnStatus.Status = StatusType.WARNING;
            if (returnStatus.StatusInfo == null)
            {
                // The first failure creates StatusInfo with the General category; later failures
                // are appended, so two failures give messages A and B separated by
                // Environment.NewLine.
                returnStatus.StatusInfo = new Response.StatusInfo(StatusCategory.General, risResponse.Error.Message);
            }
            else
            {
                returnStatus.StatusInfo.Message = returnStatus.StatusInfo.Message + Environment.NewLine + risResponse.Error.Message;
            }
            // Paths are appended in the order the failures happen, and duplicates are kept as they
            // are.
            affectedAttributes.Add(string.Format("{0}", affectedPropertyName));

            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, methodName, string.Format("{0} data could not be retrieved", affectedPropertyName), Logger.Level.INFO, cmdletRecord);
            // Both the failure notice and the error's stack trace are logged at INFO level under
            // the calling method's name.
            ErrorHandler.LogMessage(this.BasicConnection.ConnectedVia, methodName, string.Format("{0} - Exception occurred while fetching details \n{1}", affectedPropertyName, risResponse.Error.StackTrace), Logger.Level.INFO, cmdletRecord);
        }
    }
}
