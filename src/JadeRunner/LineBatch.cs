/*
 * Batches coloured 2D line segments into a vertex array and draws them as a line list through a
 * BasicEffect that uses vertex colours. Callers must wrap drawing between Begin, which sets
 * projection and view and applies the effect pass, and End, which draws whatever is still
 * buffered. Each line and shape call adds two vertices per segment and flushes early whenever the
 * buffer is full, so one batch can hold more lines than the buffer size.
 */
#region Using

using System;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace JadeRunner
{
    public class LineBatch : IDisposable
    {
        private const int DefaultBufferSize = 500;
        /// <summary>
        /// The number of vertices each line takes.
        /// </summary>
        private const int VerticesPerLine = 2;

        private BasicEffect _basicEffect;
        private GraphicsDevice _device;
        private bool _hasBegun;
        private bool _isDisposed;
        private VertexPositionColor[] _lineVertices;
        private int _lineVertsCount;

        #region Constructors

        public LineBatch(GraphicsDevice graphicsDevice) : this(graphicsDevice, DefaultBufferSize)
        {
        }

        public LineBatch(GraphicsDevice graphicsDevice, int bufferSize)
        {
            if (graphicsDevice == null)
            {
                throw new ArgumentNullException("graphicsDevice");
            }
            _device = graphicsDevice;

            // Rounds the size down to an even count so the buffer holds whole lines: 501 becomes
            // 500. Because the vertex count also stays even, index count+1 is still inside the
            // array after the fullness check.
            _lineVertices = new VertexPositionColor[bufferSize - (bufferSize % VerticesPerLine)];
            _basicEffect = new BasicEffect(graphicsDevice);
            _basicEffect.VertexColorEnabled = true;
        }

        #endregion

        #region IDisposable Pattern

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the effect is created here, so only the effect is disposed; the graphics device
        /// belongs to the caller.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_isDisposed)
            {
                if (_basicEffect != null) _basicEffect.Dispose();

                _isDisposed = true;
            }
        }

        #endregion
        #region Begin/End

        public void Begin(Matrix projection, Matrix view)
        {
            if (_hasBegun)
            {
                throw new InvalidOperationException("End must be called before Begin can be called again.");
            }
            // Sampler slot 0 is set before the pass is applied, and it stays set after End.
            _device.SamplerStates[0] = SamplerState.AnisotropicClamp;

            _basicEffect.Projection = projection;
            _basicEffect.View = view;
            // The pass applied once here is the one every flush from DrawLine, DrawLineShape and
            // End draws with.
            _basicEffect.CurrentTechnique.Passes[0].Apply();
            _hasBegun = true;
        }


        public void DrawLineShape(Shape shape)
        {
            DrawLineShape(shape, Color.Black);
        }

        public void DrawLineShape(Shape shape, Color color)
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before DrawLineShape can be called.");
            }

            // We only support EdgeShape and LoopShape
            if (shape.ShapeType != ShapeType.Edge && shape.ShapeType != ShapeType.Loop)
            {
                throw new NotSupportedException("The specified shapeType is not supported by LineBatch.");
            }


            // Draw EdgeShapes
            if (shape.ShapeType == ShapeType.Edge)
            {
                // Draw one line
                if (_lineVertsCount >= _lineVertices.Length)
                {
                    Flush();
                }

                var edge = (EdgeShape)shape;

                _lineVertices[_lineVertsCount].Position = new Vector3(edge.Vertex1, 0);
                _lineVertices[_lineVertsCount + 1].Position = new Vector3(edge.Vertex2, 0);
                _lineVertices[_lineVertsCount].Color = _lineVertices[_lineVertsCount + 1].Color = color;

                _lineVertsCount += VerticesPerLine;
            }
            else if (shape.ShapeType == ShapeType.Loop) // Draw LoopShapes
            {

                var loop = (LoopShape)shape;

                // Each vertex is paired with the next one around the loop, so the last vertex
                // joins back to the first. A loop of n vertices gives n lines and 2n buffered
                // vertices, which may be split across several flushes.
                for (int i = 0; i < loop.Vertices.Count; i++)
                {
                    if (_lineVertsCount >= _lineVertices.Length)
                    {
                        Flush();
                    }

                    _lineVertices[_lineVertsCount].Position = new Vector3(loop.Vertices[i], 0);
                    _lineVertices[_lineVertsCount + 1].Position = new Vector3(loop.Vertices.NextVertex(i), 0);
                    _lineVertices[_lineVertsCount].Color = _lineVertices[_lineVertsCount + 1].Color = color;

                    _lineVertsCount += VerticesPerLine;
                }
            }
        }

        public void DrawLine(Vector2 v1, Vector2 v2)
        {
            DrawLine(v1, v2, Color.Black);
        }

        /// <summary>
        /// Follows the same steps as an edge shape: check that the batch has begun, flush if the
        /// buffer is full, then write both endpoints with one colour.
        /// </summary>
        public void DrawLine(Vector2 v1, Vector2 v2, Color color)
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before DrawLineShape can be called.");
            }

            // Draw one line
            if (_lineVertsCount >= _lineVertices.Length)
            {
                Flush();
            }

            _lineVertices[_lineVertsCount].Position = new Vector3(v1, 0);
            _lineVertices[_lineVertsCount + 1].Position = new Vector3(v2, 0);
            _lineVertices[_lineVertsCount].Color = _lineVertices[_lineVertsCount + 1].Color = color;

            _lineVertsCount += VerticesPerLine;
        }

        /// <summary>
        /// Draws anything still buffered and clears the begun flag so Begin can be called again.
        /// </summary>
        public void End()
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before End can be called.");
            }
            Flush();

            _hasBegun = false;
        }

        void Flush()
        {
            if (!_hasBegun)
            {
                throw new InvalidOperationException("Begin must be called before Flush can be called.");
            }

            // Fewer than two vertices means there is nothing to draw, which includes the empty
            // buffer left by an earlier flush.
            if (_lineVertsCount >= VerticesPerLine)
            {
                int primitiveCount = _lineVertsCount / VerticesPerLine;
                _device.DrawUserPrimitives(PrimitiveType.LineList, _lineVertices, 0, primitiveCount);

                // Subtracts only the vertices that were drawn. With an even count this always
                // brings the count back to zero, so the next line starts at index 0.
                _lineVertsCount -= primitiveCount * VerticesPerLine;
            }
        }

        #endregion
    }
}
