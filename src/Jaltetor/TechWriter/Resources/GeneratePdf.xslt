<?xml version="1.0" encoding="utf-8"?>
<!-- DocBook book -> report design document for Obmevel.Report (see Obmevel/Report/Layout.cs). -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
	xmlns:d="http://docbook.org/ns/docbook" exclude-result-prefixes="d">
	<xsl:output method="xml" encoding="utf-8" indent="no"/>

	<xsl:param name="includeIndex" select="true()"/>
	<xsl:param name="includeToc" select="true()"/>
	<xsl:param name="includeBookmarks" select="true()"/>
	<xsl:param name="imageFolder" select="''"/>
	<xsl:param name="license" select="'trial'"/>

	<xsl:template match="/d:book">
		<report title="{(d:preface/d:title[normalize-space()] | d:part/d:title[normalize-space()])[1]}" footer="{d:titleabbrev}">
			<xsl:if test="$includeBookmarks">
				<xsl:attribute name="outline">true</xsl:attribute>
			</xsl:if>
			<xsl:if test="$license != 'full'">
				<xsl:attribute name="watermark"><xsl:value-of select="concat($imageFolder, '\watermark.png')"/></xsl:attribute>
			</xsl:if>
			<xsl:if test="$includeToc">
				<contents title="Contents"/>
			</xsl:if>
			<xsl:apply-templates select="d:preface | d:part"/>
			<xsl:if test="$includeIndex">
				<index title="Index"/>
			</xsl:if>
		</report>
	</xsl:template>

	<!-- topics: a page each -->

	<xsl:template match="d:preface">
		<topic id="preface" level="0" title="{d:title}">
			<xsl:apply-templates select="/d:book/d:info/d:keywordset/d:keyword"/>
			<xsl:apply-templates select="d:simplesect"/>
			<xsl:call-template name="notice"/>
		</topic>
	</xsl:template>

	<xsl:template match="d:part | d:reference">
		<topic id="{@xml:id}" level="{count(ancestor::d:part | ancestor::d:reference)}" title="{d:title}">
			<xsl:apply-templates select="d:info/d:keywordset/d:keyword"/>
			<xsl:apply-templates select="d:partintro/*"/>
			<xsl:call-template name="notice"/>
		</topic>
		<xsl:apply-templates select="d:reference | d:refentry"/>
	</xsl:template>

	<xsl:template match="d:refentry">
		<topic id="{@xml:id}" level="{count(ancestor::d:part | ancestor::d:reference)}"
			title="{(d:refmeta/d:refentrytitle[normalize-space()] | d:refnamediv/d:refname)[1]}">
			<xsl:apply-templates select="d:info/d:keywordset/d:keyword"/>
			<xsl:apply-templates select="d:refnamediv | d:refsection"/>
			<xsl:call-template name="notice"/>
		</topic>
	</xsl:template>

	<xsl:template match="d:keyword">
		<keyword><xsl:value-of select="."/></keyword>
	</xsl:template>

	<xsl:template name="notice">
		<xsl:if test="$license != 'full'">
			<heading>Notice</heading>
			<para>This document was created with the trial version of TechWriter.  This notice is removed once a valid license is purchased.  Visit www.vendor.example for purchase options.</para>
		</xsl:if>
	</xsl:template>

	<!-- blocks -->

	<xsl:template match="d:refnamediv">
		<xsl:if test="normalize-space(d:refpurpose)">
			<heading>Description</heading>
			<para><xsl:apply-templates select="d:refpurpose/node()" mode="inline"/></para>
		</xsl:if>
	</xsl:template>

	<xsl:template match="d:simplesect | d:refsection">
		<heading><xsl:value-of select="d:title"/></heading>
		<xsl:apply-templates select="*[not(self::d:title)]"/>
	</xsl:template>

	<xsl:template match="d:para">
		<para><xsl:apply-templates mode="inline"/></para>
	</xsl:template>

	<xsl:template match="d:simplelist">
		<para>
			<xsl:for-each select="d:member">
				<xsl:if test="position() &gt; 1">, </xsl:if>
				<xsl:apply-templates mode="inline"/>
			</xsl:for-each>
		</para>
	</xsl:template>

	<xsl:template match="d:itemizedlist | d:orderedlist">
		<xsl:for-each select="d:listitem">
			<bullet><xsl:apply-templates mode="inline"/></bullet>
		</xsl:for-each>
	</xsl:template>

	<xsl:template match="d:programlisting">
		<listing><xsl:value-of select="."/></listing>
	</xsl:template>

	<xsl:template match="d:informaltable">
		<table>
			<xsl:attribute name="widths">
				<xsl:for-each select="d:col">
					<xsl:value-of select="translate(@width, '%*', '')"/>
					<xsl:text> </xsl:text>
				</xsl:for-each>
			</xsl:attribute>
			<xsl:for-each select="d:thead/d:tr">
				<row header="true">
					<xsl:for-each select="d:th | d:td">
						<cell><xsl:apply-templates mode="inline"/></cell>
					</xsl:for-each>
				</row>
			</xsl:for-each>
			<xsl:for-each select="d:tbody/d:tr[not(starts-with(@class, 'endGroup'))]">
				<!-- content-model rows: the group level indents the first cell -->
				<xsl:variable name="level" select="number(substring-after(@class, 'roup'))"/>
				<row>
					<xsl:for-each select="d:td">
						<cell>
							<xsl:if test="position() = 1 and $level = $level">
								<xsl:attribute name="indent">
									<xsl:value-of select="10 * ($level + number(starts-with(../@class, 'group')))"/>
								</xsl:attribute>
							</xsl:if>
							<xsl:apply-templates mode="inline"/>
						</cell>
					</xsl:for-each>
				</row>
			</xsl:for-each>
		</table>
	</xsl:template>

	<xsl:template match="*">
		<xsl:apply-templates select="*"/>
	</xsl:template>

	<!-- inline content -->

	<xsl:template match="d:link" mode="inline">
		<link to="{@linkend}"><xsl:apply-templates mode="inline"/></link>
	</xsl:template>

	<xsl:template match="d:errortext" mode="inline">
		<error><xsl:apply-templates mode="inline"/></error>
	</xsl:template>

	<xsl:template match="d:mediaobject" mode="inline">
		<xsl:for-each select="(.//d:imagedata[contains(@fileref, 'Pdf.')] | .//d:imagedata[@format = 'GIF' and @role != 'html'])[1]">
			<image src="{concat($imageFolder, '\', @fileref)}"/>
		</xsl:for-each>
	</xsl:template>

	<xsl:template match="d:para | d:member" mode="inline">
		<xsl:if test="preceding-sibling::*">
			<br/>
		</xsl:if>
		<xsl:apply-templates mode="inline"/>
	</xsl:template>
</xsl:stylesheet>
