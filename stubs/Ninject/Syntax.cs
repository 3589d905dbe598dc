// Stand-in of Ninject: the fluent syntax interfaces (Ninject.Syntax) that the add-on's calls go through.
using System;

namespace Ninject.Syntax
{
	public interface IResolutionRoot
	{
		/// <summary>
		/// Ninject's Resolve takes an IRequest and yields many; here a Type gives one object.
		/// </summary>
		object Resolve(Type service);
	}

	public interface IBindingRoot
	{
		IBindingToSyntax<T> Bind<T>();
		IBindingToSyntax<T> Rebind<T>();
	}

	public interface IBindingToSyntax<T>
	{
		IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T;
		IBindingWhenInNamedWithOrOnSyntax<T> ToSelf();
	}

	public interface IBindingWithOrOnSyntax<T>
	{
		IBindingWithOrOnSyntax<T> WithConstructorArgument<TValue>(TValue value);
		IBindingWithOrOnSyntax<T> WithPropertyValue(string name, object value);
	}

	public interface IBindingNamedWithOrOnSyntax<T> : IBindingWithOrOnSyntax<T> { }

	public interface IBindingWhenInNamedWithOrOnSyntax<T> : IBindingNamedWithOrOnSyntax<T>
	{
		IBindingNamedWithOrOnSyntax<T> InSingletonScope();
	}
}
