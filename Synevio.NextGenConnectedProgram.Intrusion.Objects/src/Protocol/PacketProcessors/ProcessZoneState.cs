/*
 * Maps a zone's hardware flag set onto the stored zone's active, alarm and supervision states,
 * keeps the raw flags as its hardware state, and persists all four. The zone is looked up by
 * number and panel on each call. An unknown zone is left alone after the initial log line, and any
 * exception is logged and swallowed so callers carry on.
 */
using System;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.SecurityObjects;
using Synevio.NextGenConnectedProgram.Intrusion.Objects.Utils;
using Synevio.NextGenConnectedProgram.Intrusion.Server;

// ReSharper disable PossibleNullReferenceException
namespace Synevio.NextGenConnectedProgram.Intrusion.Objects.Protocol.PacketProcessors
{
    public static class ProcessZoneState
    {
        public static void ProcessHardwareState(SynevioZoneHardwareState zoneState, int zoneNumber, SynevioPanel panel)
        {
            try
            {
                Logger.Instance.Log(string.Format("Zone State {0} - {1}", zoneNumber, zoneState), panel.Name);
                var existingZone = SynevioPePersistence.FindZoneByZoneNumberAndPanelId(zoneNumber, panel.ObjectID);
                if (existingZone == null)
                {                    
                    return;
                }
                // Active state follows a priority: Active with Tampered gives Short, Active alone
                // gives Active, Tampered alone gives Tampered, and anything else gives Secure. For
                // example, flags Active|Tampered|Alarmed give Short.
                if (zoneState.HasFlag(SynevioZoneHardwareState.Active) && zoneState.HasFlag(SynevioZoneHardwareState.Tampered))
                {
                    existingZone.ActiveState = SynevioZoneActiveState.Short;
                }   
                else if (zoneState.HasFlag(SynevioZoneHardwareState.Active))
                {
                    existingZone.ActiveState = SynevioZoneActiveState.Active;
                }
                else if ((zoneState & SynevioZoneHardwareState.Tampered) != 0)
                {
                    existingZone.ActiveState = SynevioZoneActiveState.Tampered;
                }
                else
                {
                    existingZone.ActiveState = SynevioZoneActiveState.Secure;
                }

                // Alarm depends only on the Alarmed flag, separately from the active state.
                existingZone.AlarmState = zoneState.HasFlag(SynevioZoneHardwareState.Alarmed)
                    ? SynevioZoneAlarmState.Alarm
                    : SynevioZoneAlarmState.Normal;

                // Only one supervision state is kept, chosen by priority: Masked, Fault,
                // FailedTest, ManualBypassed, AutoBypassed, then Normal. For example, Fault
                // together with ManualBypassed gives Fault.
                if (zoneState.HasFlag(SynevioZoneHardwareState.Masked))
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.Masked;
                }
                else if (zoneState.HasFlag(SynevioZoneHardwareState.Fault))
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.Fault;
                }
                else if (zoneState.HasFlag(SynevioZoneHardwareState.FailedTest))
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.FailedTest;
                }
                else if (zoneState.HasFlag(SynevioZoneHardwareState.ManualBypassed))
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.ManualBypassed;
                }
                else if (zoneState.HasFlag(SynevioZoneHardwareState.AutoBypassed))
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.AutoBypassed;
                }
                else
                {
                    existingZone.SupervisionState = SynevioZoneSupervisionState.Normal;
                }

                // The full flag set is kept, so details dropped by the priority choices above stay
                // available.
                existingZone.HardwareState = zoneState;


                // All four fields are persisted in one update from the values just set.
                existingZone.UpdateObject(new[]
                                              {
                                                  "ActiveState", "AlarmState", "SupervisionState", "HardwareState"
                                              },
                                          new object[] {existingZone.ActiveState, existingZone.AlarmState, 
                                                        existingZone.SupervisionState, existingZone.HardwareState });

            }
            catch (Exception exception)
            {
                // Only the message is logged; the caller is not told the update failed.
                Logger.Instance.Log(exception.Message, panel.Name);
            }

        }
    }
}
