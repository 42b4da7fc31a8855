/*
 * Base for model objects. Each object gets a Guid ID, written as an XML attribute and as protobuf
 * field 100. PropertyChanged and NameChanged are raised through hand-written event accessors.
 * IDataErrorInfo lookups are answered from a per-instance error dictionary that subclasses fill. A
 * static helper maps an enum's values to their Description text for binding.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using ProtoBuf;
using System.Reflection;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

namespace MelvoVan.Core
{
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class CommonBase : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Field 100 belongs to this base contract, so subclasses must pick other ProtoMember
        /// numbers.
        /// </summary>
        [XmlAttribute]
        [ProtoMember(100, IsRequired = true)]
        public virtual Guid ID { get; set; }

        private PropertyChangedEventHandler propertyChangedEvent;
        public event PropertyChangedEventHandler PropertyChanged 
        { 
            // Builds the combined delegate from the value last read and installs it with
            // CompareExchange only if the field still holds that value. Otherwise it retries with
            // the value another thread stored, so concurrent subscriptions are not lost.
            add
            {
                PropertyChangedEventHandler prevHandler;
                PropertyChangedEventHandler newHandler = propertyChangedEvent;
                do
                {
                    prevHandler = newHandler;
                    PropertyChangedEventHandler comb = (PropertyChangedEventHandler)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEvent, comb, prevHandler);
                } while (newHandler != prevHandler);
            }
            // The same compare-and-swap retry as add. Removing a handler that was never added
            // leaves the list as it was.
            remove
            {
                PropertyChangedEventHandler prevHandler;
                PropertyChangedEventHandler newHandler = propertyChangedEvent;
                do
                {
                    prevHandler = newHandler;
                    PropertyChangedEventHandler rem = (PropertyChangedEventHandler)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref propertyChangedEvent, rem, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        private EventHandler<NameChangedEventArgs> nameChangedEvent;
        public event EventHandler<NameChangedEventArgs> NameChanged
        {
            add
            {
                EventHandler<NameChangedEventArgs> prevHandler;
                EventHandler<NameChangedEventArgs> newHandler = nameChangedEvent;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<NameChangedEventArgs> comb = (EventHandler<NameChangedEventArgs>)Delegate.Combine(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref nameChangedEvent, comb, prevHandler);
                } while (newHandler != prevHandler);
            }
            remove
            {
                EventHandler<NameChangedEventArgs> prevHandler;
                EventHandler<NameChangedEventArgs> newHandler = nameChangedEvent;
                do
                {
                    prevHandler = newHandler;
                    EventHandler<NameChangedEventArgs> rem = (EventHandler<NameChangedEventArgs>)Delegate.Remove(prevHandler, value);
                    newHandler = System.Threading.Interlocked.CompareExchange(ref nameChangedEvent, rem, prevHandler);
                } while (newHandler != prevHandler);
            }
        }

        /// <summary>
        /// Object-level validation always reports no error; errors are reported only per property
        /// through the indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
        }
        public virtual string this[string columnName]
        {
            get
            {
                // A property with no entry in _Errors yields an empty string, which IDataErrorInfo
                // consumers treat as valid.
                if (_Errors.ContainsKey(columnName))
                {
                    return _Errors[columnName];
                }
                else
                {
                    return string.Empty;
                }
            }
        }
        protected Dictionary<string, string> _Errors = new Dictionary<string, string>();
        /// <summary>
        /// CallerMemberName fills in the calling property's name when no name is passed. When there
        /// are no subscribers, nothing is raised.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (propertyChangedEvent != null) 
            {
                propertyChangedEvent(this, new PropertyChangedEventArgs(propertyName));
            }
            
        }
        /// <summary>
        /// The event arguments carry this object's ID, so a shared listener can tell which object
        /// was renamed.
        /// </summary>
        protected void OnNameChanged(string name)
        {
            if(nameChangedEvent != null)
            {
                nameChangedEvent(this, new NameChangedEventArgs(ID, name));
            }
        }

        /// <summary>
        /// Maps each value of enum T to the text of its DescriptionAttribute. T must be an enum, or
        /// Enum.GetValues throws. Every member needs a Description, or the attribute is null and
        /// reading Description throws. Two names with one value make Add throw on the duplicate
        /// key. Keys are boxed enum values, so lookups must use the enum value rather than its
        /// underlying integer.
        /// </summary>
        public static IDictionary GetBindingDictionary<T>()
        {
            IDictionary map = new Dictionary<object, string>();
            Array enumValues = Enum.GetValues(typeof(T));
            foreach (object enumVal in enumValues)
            {
                DescriptionAttribute attribute = typeof(T).GetField(enumVal.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false).FirstOrDefault() as DescriptionAttribute;
                map.Add(enumVal, attribute.Description);
            }
            return map;
        }
    }
}
