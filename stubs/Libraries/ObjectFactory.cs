// Stand-in for StructureMap's old static ObjectFactory, which the served StructureMap 4.7.1 no
// longer has: it hands on to one real StructureMap Container.
using System;

namespace StructureMap
{
    public static class ObjectFactory
    {
        private static IContainer _container = new Container();

        /// <summary>
        /// Replaces the container with one set up by the site's registrations.
        /// </summary>
        public static void Initialize(Action<ConfigurationExpression> action)
        {
            _container = new Container(action);
        }

        public static T GetInstance<T>()
        {
            return _container.GetInstance<T>();
        }
    }
}
