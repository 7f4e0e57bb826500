/*
 * Holds one process-wide registry of service instances. Each instance can be reached by its
 * concrete type and by every interface it implements that extends IService. Registration order is
 * kept in a separate list, so Start and Pause reach services in that order. Clear disposes the
 * services, then the extra disposables, and empties every collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketShooter
{
    public static class ServiceLocator
    {
        private static readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
        private static readonly List<IService> _allServices = new List<IService>();
        private static readonly HashSet<IDisposable> _disposables = new HashSet<IDisposable>();

        public static void Register( IService service )
        {
            var serviceType = service.GetType();
            // IService itself is left out, so looking up IService finds nothing. A later service
            // implementing the same interface replaces the earlier mapping.
            var interfaceTypes =
                from interfaceType in serviceType.GetInterfaces()
                where typeof( IService ).IsAssignableFrom( interfaceType )
                      && interfaceType != typeof( IService )
                select interfaceType;

            foreach ( var interfaceType in interfaceTypes ) {
                PSDebug.Log( "ServiceLocator: Register {0} => {1}", interfaceType, serviceType );
                _services[interfaceType] = service;
            }

            _services[serviceType] = service;
            // The list does not check for repeats, so registering one instance twice makes Start
            // and Pause reach it twice.
            _allServices.Add( service );
    }

        public static bool Has<T>()
            where T : class
        {
            return _services.ContainsKey( typeof( T ) );
        }

        /// <summary>
        /// Throws when nothing is registered under exactly T; TryGet returns null instead.
        /// </summary>
        public static T Get<T>()
            where T : class
        {
            var service = Get( typeof( T ) );
            if (service != null)
                return ( T ) service;

            throw new KeyNotFoundException( string.Format( "Service not found for type '{0}'", typeof( T ) ) );
        }

        public static T TryGet<T>()
            where T : class
        {
            return ( T ) Get( typeof( T ) );
        }

        private static object Get( Type type )
        {
            object service;
            _services.TryGetValue( type, out service );
            return service;
        }

        public static void RegisterForCleanup( IDisposable disposable )
        {
            _disposables.Add( disposable );
        }

        /// <summary>
        /// Takes an object off the extra disposables, so Clear no longer disposes it.
        /// </summary>
        public static void SuppressCleanup( IDisposable disposable )
        {
            _disposables.Remove( disposable );
        }

        public static void Start()
        {
            foreach ( var service in _allServices )
                service.Start();
        }

        public static void Pause( bool pause )
        {
            foreach ( var service in _allServices )
                service.OnApplicationPause( pause );
        }

        public static void Clear()
        {
            // Iterates over copies, so a Dispose that adds or removes entries does not break the
            // loop.
            foreach ( var service in _allServices.ToList() ) {
                var disposable = service as IDisposable;
                if ( disposable != null )
                    disposable.Dispose();
            }

            foreach ( var disposable in _disposables.ToList() )
                disposable.Dispose();
            _disposables.Clear();

            _services.Clear();
            _allServices.Clear();
        }

        private static void InitIfInEditor()
        {
        }
    }
}
