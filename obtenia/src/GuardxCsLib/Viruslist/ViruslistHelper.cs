/*
 * Reads the infection list from the core service and sends quarantine and lab-upload requests to
 * it, and maps the service's infection enums onto the library's own enums. Every request is a
 * protobuf action placed in a CoreActions envelope and sent through the injected ProtoHelper. A
 * ProtoException is turned into an empty list or a false result. The one exception is the "already
 * sent" lab reply, which becomes an AllItemsSentException.
 */
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using System.Linq;


namespace GuardxCsLib.Viruslist
{
    /// <summary>
    /// Class implementing functions to execute actions (e.g. Backup/Delete) on Infections/Viruses
    /// </summary>
    class ViruslistHelper
    {
        /// <summary>
        /// The channel all commands go through; it is supplied by the caller and never replaced.
        /// </summary>
        private ProtoHelper protoHelper;

        public ViruslistHelper(ProtoHelper protoHelper)
        {
            this.protoHelper = protoHelper;
        }

        /// <summary>
        /// Sends a Read infection action and returns the infections from the reply. A
        /// ProtoException yields a new empty list, so callers can iterate without a separate error
        /// check.
        /// </summary>
        public RepeatedField<core.Infection> GetViruslist()
        {
            //query a new Viruslist from aonsvcprojekt
            action.InfectionAction infectionAction = new action.InfectionAction();
            infectionAction.ActionType = common.ActionType.Read;
            common.CoreActions coreActions = new common.CoreActions();
            coreActions.Infection = infectionAction;
            try
            {
                communication.Response response = protoHelper.SendCommand(coreActions);
                return response.Core.Infection.Infections;
            }
            catch (ProtoException)
            {
            }
            return new RepeatedField<core.Infection>();
        }

        /// <summary>
        /// Sends one quarantine action covering every id in items. The return value only says
        /// whether SendCommand finished without a ProtoException; the reply content is not
        /// inspected. labReportSender is passed through as given and is null unless supplied.
        /// </summary>
        public bool performQuarantineAction(action.QuarantineAction.Types.Action actionType, List<uint> items,
            action.QuarantineAction.Types.LabReportSender labReportSender = null)
        {
            //handelt es sich um einen einfachen Backup/Delete-Aufruf?
            action.QuarantineAction quarantineAction = new action.QuarantineAction();
            quarantineAction.Action = actionType;
            quarantineAction.LabReportSender = labReportSender;
            //Virus-Liste füllen
            foreach (var item in items)
            {
                quarantineAction.InfectionIds.Add(item);
            }
            //Action wird ausgeführt...
            common.CoreActions coreActions = new common.CoreActions();
            coreActions.Quarantine = quarantineAction;
            try
            {
                protoHelper.SendCommand(coreActions);
                return true;
            }
            catch (ProtoException)
            {
            }
            return false;
        }

        /// <summary>
        /// Sendig Viruses to the LabRat (Virenlabor)
        /// </summary>
        public bool uploadVirus(List<uint> virusList, string email)
        {
            // An empty list returns false before anything is sent.
            if (virusList.Count() == 0)
                return false;

            //erstmal handelt es sich um existierende Viren in der quarantäne erstmal grundsätzlich um SEND_TO_LAB aktionen.
            action.QuarantineAction quarantineAction = new action.QuarantineAction();
            quarantineAction.Action = action.QuarantineAction.Types.Action.SendToLab;
            //Virus-Liste füllen
            foreach (var virus in virusList)
            {
                quarantineAction.InfectionIds.Add(virus);
            }
            //wenn diese aktion via UI-Dialog ausgelöst wurde
            quarantineAction.LabReportSender = new action.QuarantineAction.Types.LabReportSender();
            // A null or empty email makes the report anonymous; otherwise the address is attached
            // with the email-provided report type.
            if (string.IsNullOrEmpty(email))
            {
                quarantineAction.LabReportSender.ReportType = action.QuarantineAction.Types.LabReportSender.Types.ReportType.Anonymous;
            }
            else
            {
                quarantineAction.LabReportSender.ReportType = action.QuarantineAction.Types.LabReportSender.Types.ReportType.EmailAddressProvided;
                quarantineAction.LabReportSender.EmailAddress = email;
            }
            //Action wird ausgeführt...
            common.CoreActions coreActions = new common.CoreActions();
            coreActions.Quarantine = quarantineAction;
            try
            {
                protoHelper.SendCommand(coreActions);
                return true;
            }
            catch (ProtoException ex)
            {
                // Only this exact message text is turned into AllItemsSentException. Any other
                // ProtoException falls through to a false result.
                if (ex.Message.Equals("All infections have already been sent!"))
                {
                    //bereits gesendet -> ergebnisanzeige entsprechend anpassen
                    throw new AllItemsSentException();
                }
            }
            return false;
        }

        /// <summary>
        /// Only Virus and Pua have counterparts; every other value maps to Unknown.
        /// </summary>
        public InfectionType GetFoundType(core.Infection.Types.InfectionType protoInfectionType)
        {
            switch (protoInfectionType)
            {
                case core.Infection.Types.InfectionType.Virus: return InfectionType.Virus;
                case core.Infection.Types.InfectionType.Pua: return InfectionType.PUA;
            }
            return InfectionType.Unknown;
        }

        /// <summary>
        /// The four listed suggestions map one-to-one, and any other value becomes SendToLab.
        /// </summary>
        public InfectionSuggestion GetSuggestion(core.Infection.Types.Suggestion suggestion)
        {
            switch (suggestion)
            {
                case core.Infection.Types.Suggestion.DeleteFile: return InfectionSuggestion.Delete;
                case core.Infection.Types.Suggestion.BackupAndDelete: return InfectionSuggestion.Backup;
                case core.Infection.Types.Suggestion.None: return InfectionSuggestion.None;
                case core.Infection.Types.Suggestion.Restore: return InfectionSuggestion.Restore;
                default: return InfectionSuggestion.SendToLab;
            }
        }

        /// <summary>
        /// Any state not listed maps to UnknownState.
        /// </summary>
        public State GetState(core.Infection.Types.State state)
        {
            switch (state)
            {
                case core.Infection.Types.State.Exists: return State.Exists;
                case core.Infection.Types.State.Deleted: return State.Deleted;
                case core.Infection.Types.State.BackedUp: return State.BackedUp;
                case core.Infection.Types.State.Ignored: return State.Ignored;
                case core.Infection.Types.State.Missing: return State.Missing;
                default: return State.UnknownState;
            }
        }
    }
}
