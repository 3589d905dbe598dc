// Stand-in of Ninject: kernel, bindings and constructor injection, as far as the add-on calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Ninject.Syntax;

namespace Ninject
{
	public interface IKernel : IBindingRoot, IResolutionRoot { }

	public class ActivationException : Exception
	{
		public ActivationException(string message) : base(message) { }
	}

	public static class ResolutionExtensions
	{
		public static T Get<T>(this IResolutionRoot root) => (T)root.Resolve(typeof(T));
	}

	public class StandardKernel : IKernel
	{
		readonly Dictionary<Type, List<Binding>> bindings = new Dictionary<Type, List<Binding>>();
		[ThreadStatic] static List<Binding> activating;

		public StandardKernel()
		{
			bindings[typeof(IKernel)] = new List<Binding> { new Binding(typeof(IKernel)) { Singleton = true, Instance = this, HasInstance = true } };
		}

		public IBindingToSyntax<T> Bind<T>()
		{
			var binding = new Binding(typeof(T));
			lock (bindings)
			{
				if (!bindings.TryGetValue(typeof(T), out var list))
					bindings[typeof(T)] = list = new List<Binding>();
				// an explicit binding replaces the implicit self-binding made by an earlier request
				list.RemoveAll(b => b.Implicit);
				list.Add(binding);
			}
			return new BindingSyntax<T>(binding);
		}

		public IBindingToSyntax<T> Rebind<T>()
		{
			lock (bindings)
				bindings.Remove(typeof(T));
			return Bind<T>();
		}

		public object Resolve(Type service)
		{
			Binding binding;
			lock (bindings)
			{
				if (!bindings.TryGetValue(service, out var list) || list.Count == 0)
				{
					// Ninject's self-binding: a concrete class nobody bound is created transient
					if (service.IsInterface || service.IsAbstract || service.IsValueType || service == typeof(string) || service.ContainsGenericParameters)
						throw new ActivationException($"Error activating {service.Name}: no matching bindings are available, and the type is not self-bindable.");
					bindings[service] = list = new List<Binding> { new Binding(service) { Implicit = true } };
				}
				if (list.Count > 1)
					throw new ActivationException($"Error activating {service.Name}: more than one matching bindings are available.");
				binding = list[0];
			}
			if (!binding.Singleton)
				return Create(binding);
			lock (binding)
			{
				if (!binding.HasInstance)
				{
					binding.Instance = Create(binding);
					binding.HasInstance = true;
				}
				return binding.Instance;
			}
		}

		bool HasExplicitBinding(Type type)
		{
			lock (bindings)
				return bindings.TryGetValue(type, out var list) && list.Any(b => !b.Implicit);
		}

		object Create(Binding binding)
		{
			var type = binding.Implementation;
			activating = activating ?? new List<Binding>();
			if (activating.Contains(binding))
				throw new ActivationException($"Error activating {type.Name} using a cyclical dependency.");
			activating.Add(binding);
			try
			{
				// the constructor whose parameters can most of all be resolved; a tie is an error, as in Ninject
				var scored = type.GetConstructors().Select(c => new { c, score = Score(binding, c) }).ToList();
				if (scored.Count == 0)
					throw new ActivationException($"Error activating {type.Name}: no constructor was available to create an instance.");
				var best = scored.Where(s => s.score == scored.Max(m => m.score)).ToList();
				if (best.Count > 1)
					throw new ActivationException($"Error activating {type.Name}: several constructors have the same priority.");
				var args = best[0].c.GetParameters().Select(p => Argument(binding, p)).ToArray();
				var instance = best[0].c.Invoke(args);
				foreach (var property in binding.Properties)
					(type.GetProperty(property.Key) ?? throw new ActivationException($"Error activating {type.Name}: no property {property.Key}."))
						.SetValue(instance, property.Value);
				return instance;
			}
			catch (TargetInvocationException ex)
			{
				ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
				throw;
			}
			finally
			{
				activating.Remove(binding);
			}
		}

		int Score(Binding binding, ConstructorInfo constructor)
		{
			int score = 0;
			bool missing = false;
			foreach (var p in constructor.GetParameters())
			{
				if (binding.FindArgument(p, out _) || p.HasDefaultValue || HasExplicitBinding(p.ParameterType))
					score++;
				else
					missing = true;
			}
			return missing ? int.MinValue + score : score;
		}

		object Argument(Binding binding, ParameterInfo p)
		{
			if (binding.FindArgument(p, out var value))
				return value;
			if (p.HasDefaultValue && !HasExplicitBinding(p.ParameterType))
				return p.DefaultValue;
			return Resolve(p.ParameterType);
		}
	}

	class Binding
	{
		public Type Implementation;
		public bool Singleton, Implicit, HasInstance;
		public object Instance;
		public readonly List<(Type Type, object Value)> Arguments = new List<(Type, object)>();
		public readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

		public Binding(Type service)
		{
			Implementation = service;
		}

		public bool FindArgument(ParameterInfo p, out object value)
		{
			foreach (var a in Arguments)
				if (a.Type == p.ParameterType)
				{
					value = a.Value;
					return true;
				}
			value = null;
			return false;
		}
	}

	class BindingSyntax<T> : IBindingToSyntax<T>, IBindingWhenInNamedWithOrOnSyntax<T>
	{
		readonly Binding binding;

		public BindingSyntax(Binding binding)
		{
			this.binding = binding;
		}

		public IBindingWhenInNamedWithOrOnSyntax<TImplementation> To<TImplementation>() where TImplementation : T
		{
			binding.Implementation = typeof(TImplementation);
			return new BindingSyntax<TImplementation>(binding);
		}

		public IBindingWhenInNamedWithOrOnSyntax<T> ToSelf() => this;

		public IBindingNamedWithOrOnSyntax<T> InSingletonScope()
		{
			binding.Singleton = true;
			return this;
		}

		public IBindingWithOrOnSyntax<T> WithConstructorArgument<TValue>(TValue value)
		{
			binding.Arguments.Add((typeof(TValue), value));
			return this;
		}

		public IBindingWithOrOnSyntax<T> WithPropertyValue(string name, object value)
		{
			binding.Properties[name] = value;
			return this;
		}
	}
}
