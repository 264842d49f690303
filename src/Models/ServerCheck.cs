/*
 * Entity Framework entity for one stored server check, mapped to the ServerCheck type of the
 * DorrizaEfModel model. Each setter wraps the assignment in ReportPropertyChanging and
 * ReportPropertyChanged so the owning context records the change; Id does this only when the value
 * differs. Values pass through StructuralObject.SetValidValue, which rejects null for the strings
 * marked non-nullable. DorrizaRepository copies ServerCheckModel values onto these properties and
 * back, and the field initializers give a new entity the same ping, http, frequency and
 * description defaults as a new ServerCheckModel.
 */
using System;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;

namespace RendaVex.Models
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="DorrizaEfModel", Name="ServerCheck")]
    public class ServerCheck : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ServerCheck object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="uRL">Initial value of the URL property.</param>
        /// <param name="nextCheckDate">Initial value of the NextCheckDate property.</param>
        /// <param name="message">Initial value of the Message property.</param>
        public static ServerCheck CreateServerCheck(global::System.Int32 id, global::System.String name, global::System.String uRL, global::System.DateTime nextCheckDate, global::System.String message)
        {
            // Only these five values are set; the other properties keep their field initializers,
            // and LastCheckDate stays null.
            ServerCheck serverCheck = new ServerCheck();
            serverCheck.Id = id;
            serverCheck.Name = name;
            serverCheck.URL = uRL;
            serverCheck.NextCheckDate = nextCheckDate;
            serverCheck.Message = message;
            return serverCheck;
        }

        #endregion

        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Id is the entity key. Reporting only a real change lets DorrizaRepository's
                // update mapping assign the same key without touching it, while an attached
                // entity's key cannot be changed to a different value.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// These initializers match ServerCheckModel's constructor for both check flags, Frequency
        /// and Description.
        /// </summary>
        private bool _CheckPing = true;
        private bool _CheckHttp = true;
        private int _Frequency = 5;
        private string _Description = "";
        /// <summary>
        /// Both status flags start false, so a new entity reads as failing until they are set.
        /// </summary>
        private bool _IsPingOk = false;
        private bool _IsHttpOk = false;
        /// <summary>
        /// This differs from ServerCheckModel, whose IsEnabled starts false. DorrizaRepository
        /// always copies the model's value, so on the add path this default is overwritten.
        /// </summary>
        private bool _IsEnabled = true;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // With isNullable false, a null Name is rejected. _Name has no initializer, so a
                // new entity's Name is null until assigned.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String URL
        {
            get
            {
                return _URL;
            }
            set
            {
                ReportPropertyChanging("URL");
                // The same non-null rule applies to URL, which also starts null.
                _URL = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("URL");
            }
        }
        private global::System.String _URL;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean CheckPing
        {
            get
            {
                return _CheckPing;
            }
            set
            {
                ReportPropertyChanging("CheckPing");
                // For value types SetValidValue returns the value unchanged; only the change
                // notifications matter here.
                _CheckPing = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CheckPing");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean CheckHttp
        {
            get
            {
                return _CheckHttp;
            }
            set
            {
                ReportPropertyChanging("CheckHttp");
                _CheckHttp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CheckHttp");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Int32 Frequency
        {
            get
            {
                return _Frequency;
            }
            set
            {
                ReportPropertyChanging("Frequency");
                // No range is enforced, so zero or negative values are stored as given.
                _Frequency = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Frequency");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.DateTime NextCheckDate
        {
            get
            {
                return _NextCheckDate;
            }
            set
            {
                ReportPropertyChanging("NextCheckDate");
                // This date is not nullable; an entity built without the factory holds
                // DateTime.MinValue until set.
                _NextCheckDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("NextCheckDate");
            }
        }
        private global::System.DateTime _NextCheckDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<global::System.DateTime> LastCheckDate
        {
            get
            {
                return _LastCheckDate;
            }
            set
            {
                ReportPropertyChanging("LastCheckDate");
                // This is the only nullable date, but DorrizaRepository writes DateTime.MinValue
                // instead of null, so stored rows it saved never carry null here.
                _LastCheckDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastCheckDate");
            }
        }
        private Nullable<global::System.DateTime> _LastCheckDate;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                // The empty-string initializer keeps a fresh entity within this non-null rule
                // before Description is assigned.
                _Description = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean IsPingOk
        {
            get
            {
                return _IsPingOk;
            }
            set
            {
                ReportPropertyChanging("IsPingOk");
                _IsPingOk = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsPingOk");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean IsHttpOk
        {
            get
            {
                return _IsHttpOk;
            }
            set
            {
                ReportPropertyChanging("IsHttpOk");
                _IsHttpOk = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsHttpOk");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.Boolean IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                ReportPropertyChanging("IsEnabled");
                _IsEnabled = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsEnabled");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        [DataMember()]
        public global::System.String Message
        {
            get
            {
                return _Message;
            }
            set
            {
                ReportPropertyChanging("Message");
                // _Message has no initializer, which is why the factory method takes a message.
                _Message = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Message");
            }
        }
        private global::System.String _Message;

        #endregion

    }

    #endregion

}
