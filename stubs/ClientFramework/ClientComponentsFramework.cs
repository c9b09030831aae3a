// Stand-in for the platform's client framework (client components): plain replacement, not the real thing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SoftwareHouse.CrossFire.Client.Core;
using SoftwareHouse.CrossFire.Common.ClientInterfaceLayer;
using SoftwareHouse.CrossFire.Common.Core;

namespace SoftwareHouse.CrossFire.Client.ClientComponentsFramework
{
    /// <summary>Binds a client component class to the object type it serves.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ClientComponentAttribute : Attribute
    {
        public ClientComponentAttribute(Type objectType)
        {
            ObjectType = objectType;
        }

        public Type ObjectType { get; }
        public string DefaultVerb { get; set; }
        public string IconResourceName { get; set; }
    }

    /// <summary>Marks the property that gives a new editor control.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ClientComponentEditUIAttribute : Attribute
    {
    }

    /// <summary>
    /// Base of a client component: the commands (Executors, keyed by the executor's full type
    /// name) and the state images of one object type. The host sets DataObjectKeys to the
    /// selection; DataObjects are those objects, looked up through ClientServerConnection.
    /// </summary>
    public class PlatformClientComponent : IClientComponent, IDisposable
    {
        public Dictionary<string, IExecutor> Executors { get; } = new Dictionary<string, IExecutor>();

        public IList DataObjectKeys { get; set; } = new List<ObjectKey>();

        public IList DataObjects
        {
            get
            {
                var objects = new List<object>();
                foreach (object key in DataObjectKeys)
                {
                    object obj = ClientServerConnection.Instance.FindObject(key as ObjectKey);
                    if (obj != null)
                        objects.Add(obj);
                }
                return objects;
            }
        }

        /// <summary>Fills Executors with the framework's common commands.</summary>
        public virtual void RegisterExecutors()
        {
            foreach (IExecutor executor in new IExecutor[]
            {
                new EditExecutor(), new NewExecutor(), new NewFromTemplateExecutor(), new AddToGroupExecutor(),
                new ChangePartitionExecutor(), new NoAccess(), new PopupViewExecutor(), new PropertySetExecutor(),
                new ViewExecutor(), new ViewCurrentTabExecutor()
            })
            {
                Executors[executor.GetType().FullName] = executor;
            }
        }

        /// <summary>The framework has no stored image for any state.</summary>
        public virtual Image StateImage(int stateEnumValue, bool defaults)
        {
            return null;
        }

        public virtual void Dispose()
        {
        }
    }

    /// <summary>An image made on first use; stands wherever an Image is returned.</summary>
    public class ImageHolder
    {
        private readonly Func<Image> _load;
        private Image _image;

        public ImageHolder(Func<Image> load)
        {
            _load = load;
        }

        public Image Image
        {
            get { return _image ?? (_image = _load()); }
        }

        public static implicit operator Image(ImageHolder holder)
        {
            return holder == null ? null : holder.Image;
        }
    }

    /// <summary>The common tab where state images are chosen.</summary>
    public class StateImagesPage : TabPage, ICommonTab
    {
        public StateImagesPage()
        {
            Text = "State Images";
        }
    }
}
