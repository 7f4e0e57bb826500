using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Alsanor.Tracking;
using Alsanor.Tracking.Constants;
using UnityEngine;

namespace PocketShooter
{
    /// <summary>
    /// Sends the game's analytics events (the Track*VO payloads of Analytics.cs) through the
    /// Alsanor tracking library: each one is an "event" call whose "name" says what happened, with
    /// the payload's fields as parameters. Start initialises the library once per process and puts
    /// its life cycle object in the scene; until then the static Track methods only log. The host
    /// the value of the TRACKING_HOST variable (e.g. "http://127.0.0.1:8081/w"), by default a
    /// collector on this machine.
    /// </summary>
    public class TrackingService : AbstractService
    {
        private const string HOST_VARIABLE = "TRACKING_HOST";
        private const string DEFAULT_HOST = "127.0.0.1:8081/w";
        private const string LIFE_CYCLE_OBJECT_NAME = "TrackingLifeCycle";
        private const string FUNNELS_TRACKED_ONCE_FILENAME = "trackedFunnels";

        private GameObject _lifeCycleObject;
        private PersistentData<List<string>> _funnelsTrackedOnce;

        public override void Start()
        {
            _funnelsTrackedOnce = new PersistentData<List<string>>(
                Path.Combine(Application.persistentDataPath, FUNNELS_TRACKED_ONCE_FILENAME));
            _funnelsTrackedOnce.Load();

            // The library is static and keeps its first dispatcher, so it is set up only once.
            if (Tracking.lifeCycleDispatcher == null)
            {
                Tracking.Init(HostName);
                _lifeCycleObject = new GameObject(LIFE_CYCLE_OBJECT_NAME);
                _lifeCycleObject.AddComponent<TrackingLifeCycleDispatcher>();
            }
        }

        public static string HostName
        {
            get
            {
                var host = Environment.GetEnvironmentVariable(HOST_VARIABLE);
                return string.IsNullOrEmpty(host) ? DEFAULT_HOST : host;
            }
        }

        /// <summary>
        /// The parameters every tracking call carries (device, app, session), for the backend's
        /// receipt check; the caller adds the item.
        /// </summary>
        public Dictionary<string, object> GetPaymentTrackingParams()
        {
            var trackingParams = new Dictionary<string, object>();
            Tracking.baseParameters.AddParameters(trackingParams);
            Tracking.sessionTracker.AddParameters(trackingParams);
            return trackingParams;
        }

        public static void TrackPaymentAction(TrackPaymentActionVO vo)
        {
            TrackEvent("payment", new Dictionary<string, object>
            {
                { "step", vo.Step.ToString() },
                { "error_code", vo.ErrorCode },
                { "error_message", vo.ErrorMessage },
                { "order_id", vo.OrderId },
                { "further_info", vo.FurtherInfo },
                { "item", vo.Item },
                { "bundle_id", vo.BundleId },
                { "source", vo.Source.ToString() },
            });
        }

        public static void TrackSpendingAction(TrackSpendingActionVO vo)
        {
            TrackEvent("spending", new Dictionary<string, object>
            {
                { "currency", vo.TypeOfCurrencyAsString },
                { "category", vo.ItemCategory },
                { "item", vo.ItemID },
                { "amount", vo.PurchasedAmount },
                { "price", vo.Price },
                { "blueprint_owned", vo.BlueprintAlreadyOwned },
            });
        }

        public static void TrackGenericEvent(GenericTrackingParam param)
        {
            TrackEvent(param.TypeAsString, new Dictionary<string, object>
            {
                { "subtype1", param.Subtype1 },
                { "subtype2", param.Subtype2 },
                { "value1", param.Value1 },
                { "value2", param.Value2 },
            });
        }

        /// <summary>
        /// With once, the step is sent only the first time on this device; the steps sent are kept
        /// in a file (when the service is not registered they cannot be, and the step is sent).
        /// </summary>
        public static void TrackFunnel(string step, FunnelTypeEnum type, bool once = false)
        {
            if (once)
            {
                var service = ServiceLocator.TryGet<TrackingService>();
                if (service != null && !service.MarkFunnelTrackedOnce(step))
                {
                    return;
                }
            }

            TrackEvent("funnel", new Dictionary<string, object>
            {
                { "step", step },
                { "type", type.ToString() },
            });
        }

        public static void TrackPerkInstall(TrackPerkInstallActionEnum action, TrackPerkInstallVO vo)
        {
            TrackEvent("perk_install", new Dictionary<string, object>
            {
                { "action", action.ToString() },
                { "equipment_type", vo.EquipmentType.ToString() },
                { "gear_id", vo.GearID },
                { "gear_level", vo.GearLevel },
                { "install_capacity_used", vo.InstallCapacityUsed },
                { "perk_id", vo.PerkID },
                { "perk_level", vo.PerkLevel },
                { "slots_free", vo.SlotsFree },
            });
        }

        /// <summary>
        /// The perk's numeric short id (sid of its definition row).
        /// </summary>
        public static int CreatePerkIDForTracking(SMPerk perk)
        {
            return perk.Stats.Sid;
        }

        /// <summary>
        /// The consumed perks are sent as "trackedID:level:amount" entries joined by commas.
        /// </summary>
        public static void TrackFusion(TrackFusionVO vo)
        {
            var consumed = vo.ConsumedPerks == null
                ? string.Empty
                : string.Join(",", vo.ConsumedPerks.Values
                    .Select(perk => perk.TrackedID + ":" + perk.Level + ":" + perk.Amount)
                    .ToArray());

            TrackEvent("fusion", new Dictionary<string, object>
            {
                { "base_perk_id", vo.BasePerkId },
                { "currency", Currency.TypeAsString(vo.Cost) },
                { "cost", vo.Cost.Amount },
                { "before_level", vo.BeforeFusionLevel },
                { "before_xp", vo.BeforeFusionXp },
                { "after_level", vo.AfterFusionLevel },
                { "after_xp", vo.AfterFusionXp },
                { "consumed_perks", consumed },
            });
        }

        public static void TrackWakeup(string step)
        {
            TrackEvent("wakeup", new Dictionary<string, object>
            {
                { "step", step },
            });
        }

        public static void TrackPerkDroppedFromPerkPack(PerkItem perkItem)
        {
            var definition = perkItem.Definition as PerkDefinition;
            TrackEvent("perk_dropped_from_pack", new Dictionary<string, object>
            {
                { "perk_id", definition != null ? definition.Sid : 0 },
                { "perk_level", perkItem.Level },
            });
        }

        private static void TrackEvent(string name, Dictionary<string, object> data)
        {
            data["name"] = name;
            Tracking.Track(CallId.EVENT, data);
        }

        /// <summary>
        /// False when the step was already sent once.
        /// </summary>
        private bool MarkFunnelTrackedOnce(string step)
        {
            if (_funnelsTrackedOnce == null || _funnelsTrackedOnce.data.Contains(step))
            {
                return _funnelsTrackedOnce == null;
            }

            _funnelsTrackedOnce.data.Add(step);
            _funnelsTrackedOnce.Write();
            return true;
        }

        /// <summary>
        /// On quit the queue is saved and the sender's thread stopped, as the library does on pause.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            if (_lifeCycleObject != null)
            {
                _lifeCycleObject.SendMessage("OnApplicationPause", true);
            }

            base.DisposeManagedResources();
        }
    }
}
