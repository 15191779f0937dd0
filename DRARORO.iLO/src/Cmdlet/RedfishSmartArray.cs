/*
 * Builds a SmartArrayStorageController result for one cmdlet run from Redfish smart array data.
 * The discovery status and the controller list come from JSON already held in the cmdlet record's
 * custom data. Each controller's enclosures, logical drives, physical drives and unconfigured
 * drives are then fetched with expanded GET requests, and each logical drive's data, transient,
 * active spare and standby spare drives are fetched the same way. Each level is mapped from data
 * entities to response entities with its own AutoMapper configuration. A failed fetch does not
 * stop the run: it leaves that property null, turns the shared return status into a warning and
 * records the property path, which CollectSmartArrayInformation copies into the result at the end.
 */
using AutoMapper;
using System;
using System.Collections.Generic;
using System.Reflection;
using DRARORO.Data.iLOConnector.RIS;
using DRARORO.Data.iLOConnector.RIS.DataEntity;
using DRARORO.Framework.Core;
using DRARORO.Framework.Logging;
using DRARORO.iLO.Common;
using DRARORO.iLO.Communication.Redfish.DataEntity;
using DRARORO.iLO.Response;
using DRARORO.iLO.Response.Redfish;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DRARORO.iLO.Cmdlet
{
    /// <summary>
    /// Instances hold per-run state (the return status and the affected paths) that nothing here
    /// resets, so one instance serves a single CollectSmartArrayInformation call.
    /// </summary>
    public class RedfishSmartArray
    {
        /// <summary>
        /// Passed to every log call and also the source of the pre-fetched JSON read in
        /// CollectSmartArrayInformation.
        /// </summary>
        CmdletRecord cmdletRecord;
        RedfishConnection redfishConnection;
        /// <summary>
        /// Accumulates across every helper call. Only UpdateReturnStatus changes it, and
        /// CollectSmartArrayInformation copies it into the result at the end.
        /// </summary>
        ReturnStatus returnStatus;
        /// <summary>
        /// Property paths of fetches that failed, for example a controller-indexed path such as
        /// Controllers[0] followed by a drive kind. Only UpdateReturnStatus adds to it.
        /// </summary>
        List<string> affectedAttributes;
        /// <summary>
        /// Reassigned by each Get helper before that helper uses it. A value is only meaningful
        /// inside the method that last set it, which is why controllers are mapped before any
        /// helper runs.
        /// </summary>
        IMapper mapper;

        public RedfishSmartArray(CmdletRecord cmdletRecord)
        {
            this.cmdletRecord = cmdletRecord;
            // nameof gives the key "Connection". The as cast leaves the field null when the stored
            // value is not a RedfishConnection, and every method here reads ConnectedVia from it
            // for logging.
            redfishConnection = cmdletRecord.Parameters[nameof(CmdletParameter.TargetSetIdentifier.Connection)] as DRARORO.iLO.Response.Redfish.RedfishConnection;
            returnStatus = new ReturnStatus();
            affectedAttributes = new List<string>();
        }

        /// <summary>
        /// This method will aggregate smart array information for target device
        /// </summary>
        public SmartArrayStorageController CollectSmartArrayInformation()
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            SmartArrayStorageController collection = new SmartArrayStorageController();

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

            // Maps keys to raw JSON strings. Two entries are read here: "SmartArrayDiscovery" and
            // the full type name of the controller collection class.
            Dictionary<string, string> jsonData = cmdletRecord.CustomData[nameof(CustomData.MultipleJSONResponseTyeMapper)] as Dictionary<string, string>;

            // The bracketed path treats the whole dotted name as one property key, so it matches a
            // property literally named with dots, not a nested Oem/Draroro/... chain.
            JToken jToken = JObject.Parse(jsonData["SmartArrayDiscovery"]).SelectToken(@"['Oem.Draroro.DeviceDiscoveryComplete.SmartArrayDiscovery']");

            // An explicit JSON null becomes a null status. Any other token, whether a string or an
            // object, is stored as its ToString text.
            collection.SmartArrayDiscoveryStatus = (jToken.Type == JTokenType.Null) ? null : jToken.ToString();

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Deserializing JSON DraroroSmartStorageArrayControllerCollection data", Logger.Level.INFO, cmdletRecord);
            // Requires the dictionary to hold the controller collection JSON under the type's
            // FullName.
            DraroroSmartStorageArrayControllerCollection draroroSmartStorageArrayControllerCollection = JsonConvert.DeserializeObject<DraroroSmartStorageArrayControllerCollection>(jsonData[typeof(DraroroSmartStorageArrayControllerCollection).FullName]);

            // With zero controllers nothing is mapped or fetched, and Controllers keeps whatever
            // SmartArrayStorageController starts with.
            if (draroroSmartStorageArrayControllerCollection.SmartArrayControllersCount > 0)
            {
                collection.Controllers = GetSmartArrayControllerDetail(draroroSmartStorageArrayControllerCollection);
            }

            ProcessResponse.PopulateCommonProperty(cmdletRecord, collection);

            collection.Status = returnStatus.Status;
            // AffectedAttribute is only set when at least one fetch failed. In that case
            // StatusInfo is non-null, because UpdateReturnStatus creates it before adding the
            // path.
            if (affectedAttributes.Count > 0)
            {
                returnStatus.StatusInfo.AffectedAttribute = affectedAttributes.ToArray();
            }
            collection.Status = returnStatus.Status;
            // The result shares the same StatusInfo object that the helpers built up.
            collection.StatusInfo = returnStatus.StatusInfo;

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            return collection;
        }

        /// <summary>
        /// Maps data from data entities to response entities for all Array Controller on the list
        /// </summary>
        /// <param name="smartArrayControllerCollection">Object of DraroroSmartStorageArrayControllerCollection which holds List of all Array Controller</param>
        /// <returns>Returns list of all array controller with all required values mapped to response object</returns>
        private SmartArrayController[] GetSmartArrayControllerDetail(DraroroSmartStorageArrayControllerCollection smartArrayControllerCollection)
        {
            // State takes Status.Health when it is non-null, else Status.State, else null. For
            // example, Health "OK" with State "Enabled" gives "OK", and Health null with State
            // "Enabled" gives "Enabled". ControllerBoardStatus applies the same rule to the
            // board's own status.
            mapper = new MapperConfiguration(cfg =>
            {
                //Mapping between Data Entity (DraroroSmartStorageArrayController) to Response Entity (SmartArrayController)
                cfg.CreateMap<DraroroSmartStorageArrayController, SmartArrayController>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.AdapterType, opt => opt.MapFrom(src => src.AdapterType))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet(src, h => h.Status.Health) != null) ? src.Status.Health : (Complex.ComplexGet(src, s => s.Status.State) != null) ? src.Status.State : null))
                    .ForMember(dest => dest.ControllerBoard, opt => opt.MapFrom(src => src.ControllerBoard))
                    .ForMember(dest => dest.ControllerBoardStatus, opt => opt.MapFrom(src => (Complex.ComplexGet(src, c => c.ControllerBoard.Status.Health) != null) ? src.ControllerBoard.Status.Health : (Complex.ComplexGet(src, s => s.ControllerBoard.Status.State) != null) ? src.ControllerBoard.Status.State : null));

                //Mapping between Data Entity (ControllerBoard) to Response Entity (ControllerBoard)
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.ControllerBoard, DRARORO.iLO.Response.Redfish.ControllerBoard>()
                .ForMember(dest => dest.Status, opt => opt.MapFrom(src => src.Status));

                //Mapping between Data Entity (Status) to Response Entity (Status)
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();

                // With AllowNullCollections, a null source array maps to a null destination array
                // instead of an empty one.
                cfg.AllowNullCollections = true;

            }).CreateMapper();

            string controllersPropertyName = "Controllers";
            // Controllers are mapped here, before the loop, because every helper called in the
            // loop overwrites the mapper field.
            SmartArrayController[] collection = mapper.Map<DraroroSmartStorageArrayController[], SmartArrayController[]>(smartArrayControllerCollection.SmartArrayControllers);

            // The loop bound is SmartArrayControllersCount, and index i is used on both the source
            // array and the mapped array, so the count must not exceed either array's length.
            for (int i = 0; i < smartArrayControllerCollection.SmartArrayControllersCount; i++)
            {
                // A sub-collection is only requested when its link has a non-blank odataid.
                // Otherwise the mapped property keeps the value AutoMapper gave it.
                if (string.IsNullOrWhiteSpace(Complex.ComplexGet(smartArrayControllerCollection.SmartArrayControllers[i], x => x.Links.StorageEnclosures.odataid)) == false)
                {
                    // This path string is what gets reported as affected if the fetch fails. For i
                    // = 2 it is "Controllers[2]." followed by the text of
                    // SmartArrayDrive.StorageEnclosures.
                    collection[i].StorageEnclosures = GetStorageEnclosureDetails(smartArrayControllerCollection.SmartArrayControllers[i], string.Format("{0}[{1}].{2}", controllersPropertyName, i, SmartArrayDrive.StorageEnclosures));
                }
                if (string.IsNullOrWhiteSpace(Complex.ComplexGet(smartArrayControllerCollection.SmartArrayControllers[i], x => x.Links.LogicalDrives.odataid)) == false)
                {
                    collection[i].LogicalDrives = GetLogicalDriveDetail(smartArrayControllerCollection.SmartArrayControllers[i], string.Format("{0}[{1}].{2}", controllersPropertyName, i, SmartArrayDrive.LogicalDrives));
                }
                if (string.IsNullOrWhiteSpace(Complex.ComplexGet(smartArrayControllerCollection.SmartArrayControllers[i], x => x.Links.PhysicalDrives.odataid)) == false)
                {
                    // Physical and unconfigured drives share one disk helper, which only needs the
                    // collection URL rather than the whole controller.
                    collection[i].PhysicalDrives = GetDiskDriveDetail(smartArrayControllerCollection.SmartArrayControllers[i].Links.PhysicalDrives.odataid, string.Format("{0}[{1}].{2}", controllersPropertyName, i, SmartArrayDrive.PhysicalDrives));
                }
                if (string.IsNullOrWhiteSpace(Complex.ComplexGet(smartArrayControllerCollection.SmartArrayControllers[i], x => x.Links.UnconfiguredDrives.odataid)) == false)
                {
                    collection[i].UnconfiguredDrives = GetDiskDriveDetail(smartArrayControllerCollection.SmartArrayControllers[i].Links.UnconfiguredDrives.odataid, string.Format("{0}[{1}].{2}", controllersPropertyName, i, SmartArrayDrive.UnConfiguredDrives));
                }
            }

            return collection;
        }

        /// <summary>
        /// Maps data from data entities to response entities for Storage enclosure
        /// </summary>
        /// <param name="smartArray">Object of DraroroSmartStorageArrayController</param>
        /// <param name="affectedProperty">Property name which should be reported as affected attributes</param>
        /// <returns>Returns details of all Storage enclosure associated with the given Array Controller</returns>
        private StorageEnclosure[] GetStorageEnclosureDetails(DraroroSmartStorageArrayController smartArray, string affectedProperty)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Stays null both when the request fails and when the collection reports zero
            // enclosures.
            StorageEnclosure[] collection = null;
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

            // The configuration is built on every call, but a mapper is only created from it when
            // there is data to map.
            MapperConfiguration mapperConfiguration = new MapperConfiguration(cfg =>
            {
                //Mapping between Data Entity (DraroroSmartStorageStorageEnclosure) to Response Entity (StorageEnclosure)
                cfg.CreateMap<DraroroSmartStorageStorageEnclosure, StorageEnclosure>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet(src, h => h.Status.Health) != null) ? src.Status.Health : (Complex.ComplexGet(src, s => s.Status.State) != null) ? src.Status.State : null));
                //Mapping between Data Entity (Status) to Response Entity (Status)
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();

                cfg.AllowNullCollections = true;
            });

            // Links.StorageEnclosures is read without a guard. The caller only calls this method
            // after finding a non-blank odataid there.
            RISResponse risResponse = GetExpandedCollectionResponse(smartArray.Links.StorageEnclosures.odataid);

            if (risResponse.Status == ExecutionState.NoError)
            {
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("{0} - Deserializing JSON DraroroSmartStorageStorageEnclosure data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                DraroroSmartStorageStorageEnclosureCollection draroroSmartStorageStorageEnclosureCollection = JsonConvert.DeserializeObject<DraroroSmartStorageStorageEnclosureCollection>(risResponse.ResponseData);
                // Zero enclosures returns null, the same value a failure returns, but without
                // recording a warning.
                if (draroroSmartStorageStorageEnclosureCollection.StorageEnclosureCount > 0)
                {
                    mapper = mapperConfiguration.CreateMapper();

                    collection = mapper.Map<DraroroSmartStorageStorageEnclosure[], StorageEnclosure[]>(draroroSmartStorageStorageEnclosureCollection.StorageEnclosures);
                }
            }
            else
            {
                // On failure the warning and the affected path are recorded, and the method
                // returns null.
                UpdateReturnStatus(methodName, affectedProperty, risResponse);
            }

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            return collection;
        }

        /// <summary>
        /// Maps data from data entities to response entities for Logical drive
        /// </summary>
        /// <param name="smartArray">Object of DraroroSmartStorageArrayController</param>
        /// <param name="affectedProperty">Property name which should be reported as affected attributes</param>
        /// <returns>Returns details of all Logical drives associated with the given Array Controller</returns>
        private LogicalDrive[] GetLogicalDriveDetail(DraroroSmartStorageArrayController smartArray, string affectedProperty)
        {
            LogicalDrive[] collection = null;
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);
            MapperConfiguration mapperConfiguration = new MapperConfiguration(cfg =>
            {
                //Mapping between Data Entity (DraroroSmartStorageLogicalDrive) to Response Entity (LogicalDrive)
                cfg.CreateMap<DraroroSmartStorageLogicalDrive, LogicalDrive>()
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet(src, h => h.Status.Health) != null) ? src.Status.Health : (Complex.ComplexGet(src, s => s.Status.State) != null) ? src.Status.State : null));

                //Mapping between Data Entity (Status) to Response Entity (Status)
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();

                cfg.AllowNullCollections = true;
            });
            // The logical drive link is read without a guard, as the caller checked it first.
            RISResponse risResponse = GetExpandedCollectionResponse(smartArray.Links.LogicalDrives.odataid);

            if (risResponse.Status == ExecutionState.NoError)
            {
                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("{0} - Deserializing JSON DraroroSmartStorageLogicalDriveCollection data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                DraroroSmartStorageLogicalDriveCollection draroroSmartStorageLogicalDriveCollection = JsonConvert.DeserializeObject<DraroroSmartStorageLogicalDriveCollection>(risResponse.ResponseData);
                // Zero logical drives leaves the result null, and no nested drive fetches happen.
                if (draroroSmartStorageLogicalDriveCollection.LogicalDrivesCount > 0)
                {
                    mapper = mapperConfiguration.CreateMapper();
                    collection = mapper.Map<DraroroSmartStorageLogicalDrive[], LogicalDrive[]>(draroroSmartStorageLogicalDriveCollection.LogicalDrives);
                    // As in the controller loop, LogicalDrivesCount indexes both the source and
                    // the mapped arrays, so it must not exceed either length.
                    for (int i = 0; i < draroroSmartStorageLogicalDriveCollection.LogicalDrivesCount; i++)
                    {
                        // Extends the caller's path with the drive index. For example,
                        // "Controllers[0].<logical drives name>" with i = 3 becomes
                        // "Controllers[0].<logical drives name>[3]", and each nested kind is then
                        // appended after a dot.
                        string propertyPath = string.Format("{0}[{1}]", affectedProperty, i);

                        // This check uses IsNullOrEmpty rather than the IsNullOrWhiteSpace used
                        // for controllers, so a whitespace-only link still triggers a request
                        // here.
                        if (string.IsNullOrEmpty(Complex.ComplexGet(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i], x => x.Links.DataDrives.odataid)) == false)
                        {
                            collection[i].DataDrives = GetDiskDriveDetail(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i].Links.DataDrives.odataid, string.Format("{0}.{1}", propertyPath, SmartArrayLogicalDiskDrive.DataDrives));
                        }
                        if (string.IsNullOrEmpty(Complex.ComplexGet(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i], x => x.Links.TransientDataDrives.odataid)) == false)
                        {
                            collection[i].TransientDataDrives = GetDiskDriveDetail(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i].Links.TransientDataDrives.odataid, string.Format("{0}.{1}", propertyPath, SmartArrayLogicalDiskDrive.TransientDataDrives));
                        }
                        if (string.IsNullOrEmpty(Complex.ComplexGet(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i], x => x.Links.ActiveSpareDrives.odataid)) == false)
                        {
                            collection[i].ActiveSpareDrives = GetDiskDriveDetail(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i].Links.ActiveSpareDrives.odataid, string.Format("{0}.{1}", propertyPath, SmartArrayLogicalDiskDrive.ActiveSpareDrives));
                        }
                        if (string.IsNullOrEmpty(Complex.ComplexGet(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i], x => x.Links.StandbySpareDrives.odataid)) == false)
                        {
                            collection[i].StandbySpareDrives = GetDiskDriveDetail(draroroSmartStorageLogicalDriveCollection.LogicalDrives[i].Links.StandbySpareDrives.odataid, string.Format("{0}.{1}", propertyPath, SmartArrayLogicalDiskDrive.StandbySpareDrives));
                        }
                    }
                }
            }
            else
            {
                // A failed logical drive fetch records one warning and skips all nested drive
                // fetches for that controller.
                UpdateReturnStatus(methodName, affectedProperty, risResponse);
            }
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            return collection;
        }

        /// <summary>
        /// Maps data from data entities to response entities for Disk Drive
        /// </summary>
        /// <param name="diskDriveCollectionURL">Resource ID of the target data</param>
        /// <param name="affectedProperty">Property name which should be reported as affected attributes</param>
        /// <returns>Returns collection of Disk Drive details present on the given Array Controller</returns>
        private DiskDrive[] GetDiskDriveDetail(string diskDriveCollectionURL, string affectedProperty)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            // Null is returned only when the request fails. There is no count check, so an empty
            // DiskDrives array maps to an empty array, and a null one maps to null through
            // AllowNullCollections.
            DiskDrive[] collection = null;
            RISResponse risResponse = null;
            MapperConfiguration mapperConfiguration = new MapperConfiguration(cfg =>
            {
                //Mapping between Data Entity (DraroroSmartStorageDiskDrive) to Response Entity (DiskDrive)
                cfg.CreateMap<DraroroSmartStorageDiskDrive, DiskDrive>()
                    .ForMember(dest => dest.FirmwareVersion, opt => opt.MapFrom(src => Complex.ComplexGet(src, s => s.FirmwareVersion.Current.VersionString)))
                    .ForMember(dest => dest.State, opt => opt.MapFrom(src => (Complex.ComplexGet(src, h => h.Status.Health) != null) ? src.Status.Health : (Complex.ComplexGet(src, s => s.Status.State) != null) ? src.Status.State : null));

                //Mapping between Data Entity (Status) to Response Entity (Status)
                cfg.CreateMap<DRARORO.iLO.Communication.Redfish.DataEntity.Status, DRARORO.iLO.Response.Redfish.Status>();
                cfg.AllowNullCollections = true;

            });

            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);

            // The URL is used as given, so this helper serves every drive kind alike and only the
            // affected path tells them apart.
            risResponse = GetExpandedCollectionResponse(diskDriveCollectionURL);

            if (risResponse.Status == ExecutionState.NoError)
            {
                mapper = mapperConfiguration.CreateMapper();

                ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, string.Format("{0} - Deserializing JSON DraroroSmartStorageDiskDriveCollection data", affectedProperty), Logger.Level.INFO, cmdletRecord);
                DraroroSmartStorageDiskDriveCollection draroroSmartStorageDiskDriveCollection = JsonConvert.DeserializeObject<DraroroSmartStorageDiskDriveCollection>(risResponse.ResponseData);
                collection = mapper.Map<DraroroSmartStorageDiskDrive[], DiskDrive[]>(draroroSmartStorageDiskDriveCollection.DiskDrives);
            }
            else
            {
                // Records the warning under the specific drive path. Other drive lists of the same
                // controller or logical drive are still attempted.
                UpdateReturnStatus(methodName, affectedProperty, risResponse);
            }
            
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            return collection;
        }

        /// <summary>
        /// Method to initiate the request on the collection for the given relative path
        /// </summary>
        /// <param name="targetRelativeCollectionURL">Collection URL of the target data</param>
        /// <returns>Returns Collection response object</returns>
        private RISResponse GetExpandedCollectionResponse(string targetRelativeCollectionURL)
        {
            string methodName = MethodBase.GetCurrentMethod().Name;
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "Begin", Logger.Level.INFO, cmdletRecord);
            // The OData $expand=. option asks the service to inline one level of member resources.
            // That lets a single GET return the members themselves, which the callers deserialize
            // directly. Appending with "?" expects the URL to carry no query string yet.
            targetRelativeCollectionURL += "?$expand=.";
            // A new connector is built for each request. The request reuses the Session held by
            // the connection.
            RISConnector risConnector = new RISConnector(Logger.GetLog4NetInstance(), Logger.IsLoggingEnabled());
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, $"Fetching data from {targetRelativeCollectionURL}", Logger.Level.INFO, cmdletRecord);
            RISRequest request = new RISRequest(redfishConnection.Session, targetRelativeCollectionURL, Data.iLOConnector.HTTP.HttpMethodType.GET);

            // The response is returned whatever its outcome, and each caller branches on Status
            // being ExecutionState.NoError.
            RISResponse response = risConnector.SendRequest(request);
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName, "End", Logger.Level.INFO, cmdletRecord);
            return response;
        }

        /// <summary>
        /// Update return status of associated operation
        /// </summary>
        /// <param name="methodName">Will be used in Logger information</param>
        /// <param name="affectedPropertyName">Property name which should be reported as affected attributes</param>
        /// <param name="risResponse">Response of the failed request</param>
        private void UpdateReturnStatus(string methodName, string affectedPropertyName, RISResponse risResponse)
        {
            // Nothing in this class sets the status back, so a single failed fetch makes the whole
            // result a warning.
            returnStatus.Status = StatusType.WARNING;

            // The first failure creates StatusInfo in the General category with its message, and
            // later failures append theirs. For example, failures with messages A and B leave "A",
            // a newline, then "B".
            if (returnStatus.StatusInfo == null)
                returnStatus.StatusInfo = new StatusInfo(DRARORO.iLO.Common.StatusCategory.General, risResponse.Error.Message);
            else
                returnStatus.StatusInfo.Message = returnStatus.StatusInfo.Message + Environment.NewLine + risResponse.Error.Message;

            // The path is queued here, and CollectSmartArrayInformation later copies the whole
            // list into StatusInfo.AffectedAttribute.
            affectedAttributes.Add(string.Format("{0}", affectedPropertyName));

            // Both the summary and the stack trace are logged at INFO level, not as errors.
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName,
                string.Format("{0} data could not be retrieved", affectedPropertyName), Logger.Level.INFO, cmdletRecord);

            //Update trace for all exceptions
            ErrorHandler.LogMessage(redfishConnection.ConnectedVia, methodName,
                        string.Format("{0} - Exception occurred while fetching details \n{1}", affectedPropertyName, risResponse.Error.StackTrace), Logger.Level.INFO, cmdletRecord);
        }
    }
}
