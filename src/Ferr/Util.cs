/*
 * LambdaComparer turns a two-argument compare delegate into an IComparer<T>, so lambdas can be
 * used with sorting APIs. SOUtil is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Ferr
{
	public class LambdaComparer<T> : IComparer<T> 
	{
	    private readonly Func<T, T, int> func;
	 
	    public LambdaComparer(Func<T, T, int> comparerFunc) 
		{
	        func = comparerFunc;
	    }
	 
	    public int Compare(T x, T y) 
		{
	        return this.func(x, y);
	    }
	}

	public class SOUtil
	{
	}
}
